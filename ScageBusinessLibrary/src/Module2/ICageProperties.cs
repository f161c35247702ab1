/*
 * Holds a rectangular cage's width and thickness, its maximum element and bar lengths, the minimal
 * spacing between transversal zone levels, its offsets and the number of bar ends to check; it is
 * linked to a parent cage and can be copied onto another one.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Module2;

public interface ICageProperties
{
    IRectangularCage ParentCage { get; }
    ICageProperties GetCopy(IRectangularCage parent);
    Length Width { get; set; }
    Length Thickness { get; set; }
    Length MaxElementLength { get; set; }
    Length MaxLongitudinalBarLength { get; set; }
    Length MinimalDistanceBetweenTransversalZoneLevels { get; set; }
    Length Offset { get; set; }
    Length Dtop { get; set; }
    Length DBottom { get; set; }
    int NumberOfBarEndsToBeChecked { get; set; }
}
