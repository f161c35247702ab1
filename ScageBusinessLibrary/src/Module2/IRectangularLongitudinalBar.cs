/*
 * Declares two contracts. The first is a longitudinal bar design that maps Length levels to steel
 * areas and gives the available section at a level. The second is the longitudinal bar itself,
 * tied to its cage element and cage, with a side, a bar type, its bar items, a group-slot check
 * and a position code per bar.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.SharedCage;
using UnitsNet;

namespace ScageBusinessLibrary.Module2;

public interface IRectangularLongitudinalBarDesign
{
    Dictionary<Length, Area> Calculate();
    Area GetAvailableSection(Length atZ);
}

public interface IRectangularLongitudinalBar : ILongitudinalBar, ICageElementChild, IPositionnableObject, ISteelBarObject
{
    IRectangularCage ParentRectangularCage { get; }
    IRectangularCageElement ParentRectangularCageElement { get; }
    IRectangularLongitudinalBar GetCopy(IRectangularCageElement parent);
    EnumSide Side { get; set; }
    IBarType BarType { get; set; }
    List<IBar> BarItems { get; }
    bool IsInGroupPosition(IBarGroupPosition barGroupPosition, EnumInGroupPosition positionInGroup);
    string GetBarPositionCode(IBar longitudinalBarBarItem);
}
