using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.CircularCage
{
    /// <summary>
    /// Gives the available steel section along z.
    /// </summary>
    public interface ICircularLongitudinalBarDesign
    {
        /// <summary>
        /// Calculates the available section
        /// </summary>
        /// <returns>a dictionary containing the available sections by z coordinate</returns>
        Dictionary<Length, Area> Calculate();

        /// <summary>
        /// Returns the available section at the given z coordinate.
        /// </summary>
        Area GetAvailableSection(Length atZ);

        /// <summary>
        /// Returns the available section for a given bar for the given bar based on the given z coordinate
        /// </summary>
        /// <param name="atZ">z coordinate</param>
        /// <param name="bar">bar</param>
        /// <returns>the available section ratio (between 0 and 1)</returns>
        double RatioAvailableSection(Length atZ, IPositionedBarType bar);
    }
}
