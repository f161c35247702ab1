/*
 * Describes a circular section by a single diameter, held as a UnitsNet length.
 */
using UnitsNet;

namespace ScageBusinessLibrary.CalcParameters
{
    public interface ICircularSectionGeometry : ISectionGeometry
    {
        Length Diameter { get; set; }
    }
}
