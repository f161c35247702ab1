/*
 * Describes a foldable hoop that spans from a start to an end bar group position in a rectangular
 * cage, with its axial width and height.
 */
using ScageBusinessLibrary.SharedCage;
using UnitsNet;

namespace ScageBusinessLibrary.Module2;

public interface IHoop:IFoldableSteelBar<IHoopFolding>, IPositionnableObject
{
    public IRectangularCage ParentRectangularCage { get; }
    IHoop GetCopy(IRectangularCage parent);
    IBarGroupPosition StartPosition { get; set; }
    IBarGroupPosition EndPosition { get; set; }
    Length GetAxialWidth();
    Length GetAxialHeight();
}
