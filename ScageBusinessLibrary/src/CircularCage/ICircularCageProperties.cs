/*
 * Length settings for each cage: the maximum longitudinal bar length, the minimal distance between
 * zone levels, and the minimal distance to the wall. A copy is attached to a given parent cage.
 */
using UnitsNet;

namespace ScageBusinessLibrary.CircularCage
{
    public interface ICircularCageProperties
    {
        ICircularCage ParentCage { get; }
        ICircularCageProperties GetCopy(ICircularCage parent);

        Length MaxLongitudinalBarLength { get; set; }

        Length MinimalDistanceBetweenTransversalZoneLevels { get; set; }

        Length MinimalDistanceWithWall { get; set; }
    }
}
