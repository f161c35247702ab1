/*
 * Pairs the circular longitudinal bars with a nested list of available section ratios stored as
 * doubles.
 */
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.CircularCage
{
    public interface IAvailableCircularLongitudinalReinforcement
    {
        List<ICircularLongitudinalBar> CircularLongitudinalBars { get; set; }
        List<List<double>> AvailableSectionRatio { get; set; }
    }
}
