/*
 * Describes a rectangular section by a thickness and a width, both as UnitsNet lengths.
 */
using UnitsNet;

namespace ScageBusinessLibrary.CalcParameters
{
    public interface IRectangularSectionGeometry : ISectionGeometry
    {
        Length Thickness { get; set; }
        Length Width { get; set; }
    }
}
