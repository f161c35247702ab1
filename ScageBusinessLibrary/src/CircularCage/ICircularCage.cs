/*
 * A circular cage built on the shared cage contract using circular elements, zones and bars. It
 * adds cage properties, a read-only circular geometry, and a selectable personnalized level with
 * add and remove operations. CopyFrom takes its values from another circular cage.
 */
using UnitsNet;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.SharedCage;

namespace ScageBusinessLibrary.CircularCage
{
    public interface ICircularCage : ICage<ICircularCageElement, ICircularTransversalZone, ICircularLongitudinalBar>
    {
        ICircularCageProperties CageProperties { get; set; }

        Length SelectedPersonnalizedLevel { get; set; }

        void AddPersonnalizedLevel(Length level);

        void RemovePersonnalizedLevel(Length level);

        ICircularSectionGeometry WallGeom { get; }

        void CopyFrom(ICircularCage cage);
    }
}
