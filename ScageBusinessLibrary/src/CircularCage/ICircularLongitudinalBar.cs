/*
 * A circular longitudinal bar holds positioned bar items and knows its parent cage and element.
 * CreateBarsUsingWizard takes a circular section geometry. The settable CreationWizard supplies N,
 * Position, AlphaZero and a bar type. GetCopy attaches the copy to another element.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.SharedCage;

namespace ScageBusinessLibrary.CircularCage
{
    public interface ICircularLongitudinalBar : ILongitudinalBar, IHasBars
    {
        List<IPositionedBarType> BarItems { get; }

        ICircularLongitudinalBarWizard CreationWizard { get; set; }

        ICircularCage ParentCircularCage { get; }

        ICircularCageElement ParentCircularCageElement { get; }

        ICircularLongitudinalBar GetCopy(ICircularCageElement parent);

        void CreateBarsUsingWizard(ICircularSectionGeometry sectionGeometry);
    }
}
