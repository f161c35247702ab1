/*
 * Combines available circular longitudinal reinforcement with a list of circular transversal
 * zones.
 */
using System.Collections.Generic;

namespace ScageBusinessLibrary.CircularCage
{
    public interface IAvailableCircularReinforcement
    {
        IAvailableCircularLongitudinalReinforcement AvailableCircularLongitudinalReinforcement { get; set; }

        List<ICircularTransversalZone> CircularTransversalZone { get; set; }
    }
}
