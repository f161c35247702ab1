/*
 * Holds the length limits of a circular cage, each zero until set, together with a fixed link to
 * the cage that owns them. GetCopy copies the three lengths onto a new instance tied to a given
 * cage; CircularCage.CopyFrom relies on it so that copied properties point to the receiving cage.
 */
using ScageBusinessLibrary.SharedCage;
using UnitsNet;

namespace ScageBusinessLibrary.CircularCage
{
    public class CircularCageProperties : ICircularCageProperties
    {
        #region Constructor
        public CircularCageProperties(ICircularCage parent)
        {
            // ParentCage has no setter, so the owner can only be changed by creating a new
            // instance, as GetCopy does.
            ParentCage = parent;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Zero until set (UnitsNet refuses NaN). GetCopy carries it over unchanged.
        /// </summary>
        public Length MaxLongitudinalBarLength { get; set; } = Length.FromMeters(0);
        public Length MinimalDistanceBetweenTransversalZoneLevels { get; set; } = Length.FromMeters(0);
        public Length MinimalDistanceWithWall { get; set; } = Length.FromMeters(0);
        #endregion

        public ICircularCageProperties GetCopy(ICircularCage parent)
        {
            return new CircularCageProperties(parent)
            {
                MaxLongitudinalBarLength = this.MaxLongitudinalBarLength,
                MinimalDistanceBetweenTransversalZoneLevels = this.MinimalDistanceBetweenTransversalZoneLevels,
                MinimalDistanceWithWall = this.MinimalDistanceWithWall,
            };
        }

        #region ICircularCageProperties Members
        public ICircularCage ParentCage { get;}
        #endregion
    }
}
