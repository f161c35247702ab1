/*
 * Describes a foldable cross tie placed at one bar group position in a rectangular cage, with its
 * axial dimensions and the extra width it needs for double groups.
 */
using ScageBusinessLibrary.SharedCage;
using UnitsNet;

namespace ScageBusinessLibrary.Module2;

public interface ICrossTie : IFoldableSteelBar<ICrossTieFolding>, IPositionnableObject
{
    IRectangularCage ParentRectangularCage { get; }
    ICrossTie GetCopy(IRectangularCage parent);
    IBarGroupPosition Position { get; set; }
    Length GetAxialHeight();
    Length GetAxialWidth();
    Length GetAdditionnalWidthWhenDoubleGroupBar();
}
