/*
 * Describes a foldable stirrup placed at one bar group position in a rectangular cage, with its
 * axial dimensions and the extra width it needs for double groups.
 */
using ScageBusinessLibrary.SharedCage;
using UnitsNet;

namespace ScageBusinessLibrary.Module2;

public interface IStirrup : IFoldableSteelBar<IStirrupFolding>, IPositionnableObject
{
    IRectangularCage ParentRectangularCage { get; }
    IStirrup GetCopy(IRectangularCage parent);
    IBarGroupPosition Position { get; set; }
    Length GetAxialHeight();
    Length GetAxialWidth();
    Length GetAdditionnalWidthWhenDoubleGroupBar();
}
