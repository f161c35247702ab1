/*
 * Groups the calculation settings: the project stage, the wall section shape, and read-only access
 * to both a rectangular and a circular geometry.
 */
using ScageBusinessLibrary.Options;

namespace ScageBusinessLibrary.CalcParameters
{
    public interface ICalculationParameters
    {
        ProjectType ProjectType { get; set; }

        WallSectionType SectionType { get; set; }

        IRectangularSectionGeometry RectangularSectionGeometry { get; }

        ICircularSectionGeometry CircularSectionGeometry { get; }
    }
}
