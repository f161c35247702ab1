/*
 * Serializable holder of the minimum steel sections for a rectangular section: longitudinal top,
 * longitudinal bottom and transversal.
 */
using System;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Design.MinimumSteelSection;

[Serializable]
public class DesignRectangularSectionMinimumSteelSectionResults
{
    public Area AsLongitudinalMinimumTop { get; set; }

    public Area AsLongitudinalMinimumBottom { get; set; }

    public Area AsTransversalMinimum { get; set; }
}
