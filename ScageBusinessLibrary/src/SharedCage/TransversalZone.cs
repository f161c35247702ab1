using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using UnitsNet;
using UnitsNet.Units;

namespace ScageBusinessLibrary.SharedCage
{
    /// <summary>
    /// Represents a transversal rebars zone.
    /// </summary>
    public abstract class TransversalZone : ITransversalZone
    {
        #region Properties

        /// <summary>
        /// Top level included, caution ! :
        /// processes in building are unaware of this same rebar at this level
        /// </summary>
        public Length Ztop { get; set; } = Length.FromMeters(0);


        /// <summary>
        /// Spacing between two transversal rebars
        /// </summary>
        public Length Spacing { get; set; } = Length.FromMeters(0);

        [NonSerialized]
        private readonly ICageElement _parentCageElement;
        #endregion

        #region Ctors

        /// <summary>
        /// The parent is dereferenced by GetHeight and the level methods without a null check.
        /// </summary>
        public TransversalZone(ICageElement parentCageElement)
        {
            _parentCageElement = parentCageElement;
            GeometricalExceptions = new List<IGeometricalException>();
        }
        #endregion

        #region Members

        /// <summary>
        /// List of geometrical exceptions
        /// </summary>
        public List<IGeometricalException> GeometricalExceptions { get; }

        /// <summary>
        /// Parent cage element
        /// </summary>
        public ICageElement ParentCageElement => _parentCageElement;

        /// <summary>
        /// Parent cage
        /// </summary>
        public ICage ParentCage => ParentCageElement?.ParentCage;

        /// <summary>
        /// Computes the transversal zone height
        /// </summary>
        /// <returns></returns>
        public Length GetHeight()
        {
            return ParentCageElement.GetTransversalZoneHeight(this);
        }

        /// <summary>
        /// Compute the transversal levels
        /// </summary>
        /// <returns></returns>
        public List<Length> GetTransversalLevels()
        {
            // We initialize the output and internal values
            var transversalLevelItems = new List<Length>();
            // It lays bars from the top level down, one spacing apart. The 1e-6 tolerance keeps
            // the bottom level despite floating-point drift. For example, top 10 m, bottom 9 m and
            // spacing 0.25 m give 5 levels.
            var spacing = Spacing;

            var rTop = GetUpperTransversalLevel();
            var rBottom = GetLowerTransversalLevel();

            // We cannot compute transveral levels if the input values are irrelevant
            if (spacing <= Length.Zero || rBottom > rTop)
            {
                // Zero or NaN spacing, or reversed bounds, give an empty list, which also avoids
                // an endless loop.
                return transversalLevelItems;
            }

            // For each level between the highest and lowest, we put the regular rebar grid
            var tempLevel = rTop;

            // We add the first element
            while (tempLevel.Value - rBottom.Value > -0.000001)
            {
                transversalLevelItems.Add(tempLevel);
                tempLevel -= spacing;
            }

            // Exceptions run in list order on the shifting list, so an earlier removal moves the
            // indexes that later ones see.
            foreach (var geomException in this.GeometricalExceptions)
            {
                geomException.ApplyOn(ref transversalLevelItems);
            }

            // We return the list of transversal level items
            return transversalLevelItems;
        }

        /// <summary>
        /// Computes the upper transversal level in the cage
        /// </summary>
        /// <returns></returns>
        public Length GetUpperTransversalLevel()
        {
            // For some reasons, we might fail to deliver some length
            if (Double.IsNaN(ParentCageElement.Zbottom.Meters) ||
                Double.IsNaN(ParentCageElement.Ztop.Meters))
            {
                // Zero, not NaN, is returned when the element levels are unset, so callers cannot
                // tell it from a real level of zero.
                return Length.Zero;
            }

            // We get all transversal zone in the cage, properly sorted from top to bottom
            var transversalZoneItems = ParentCage.GetSortedTransversalZones();

            // computation without approximation, reserve the needed count at the top
            // processed from level of the topmost rebar t0 level of element's top

            // Firstly if the transversal zone dataset is empty, we abort the computation and return zero
            if (transversalZoneItems == null || transversalZoneItems.Count == 0)
            {
                return Length.Zero;
            }

            // Implement index keeper that auto-increment at each iteration
            var index = 0;
            // Affect the uppest value to the actual level
            var actualLevel = transversalZoneItems[0].Ztop;

            // If the current transversal zone is the uppest, we return the uppest level
            if (transversalZoneItems[0] == this || transversalZoneItems.Count == 1)
            {
                // The highest zone starts exactly at its Ztop.
                return transversalZoneItems[0].Ztop;
            }

            // For more than one trasnversal zone in the cage, we initialize a loop
            do
            {
                // It walks the sorted zones downward. Each step continues the grid of the zone
                // above until it reaches the next zone's top or the bottom of the previous
                // element, then steps down by the new spacing.
                index++;

                // Calculation of the uppest level
                var maxLevel = Math.Max(transversalZoneItems[index].Ztop.Meters, transversalZoneItems[index - 1].ParentCageElement.Zbottom.Meters);
                // we want the transversal zone located at the most length distance from the needed transversal zone

                // If the max level is over the Element upper level...

                if (maxLevel > ParentCageElement.Ztop.Meters)
                {
                    // ... we return the Ztop
                    actualLevel = ParentCageElement.Ztop;
                }
                else
                {
                    // ... we compute the upper level
                    double quotient = (maxLevel - actualLevel.Meters) / transversalZoneItems[index - 1].Spacing.Meters;
                    int q;
                    // The quotient is snapped to a whole number when within 1e-7, so float noise
                    // cannot ceil 3.0000000001 up to 4. For example, going from 10 m to 9.1 m with
                    // 0.3 m spacing gives q = -3 and a level of 9.1 m.
                    if (Math.Abs(Math.Round(quotient) - quotient) < 0.0000001)
                    {
                        q = Convert.ToInt32(Math.Round(quotient));
                    }
                    else
                    {
                        q = (int)Math.Ceiling(quotient);
                    }

                    // q is negative here, so this moves down whole spacings of the zone above,
                    // then one spacing of the new zone below its last bar.
                    actualLevel += q * transversalZoneItems[index - 1].Spacing;
                    actualLevel -= transversalZoneItems[index].Spacing;

                    // If the actual level is over the current transversal zone Ztop, we return the transversal Ztop
                    if (actualLevel > transversalZoneItems[index].Ztop)
                    {
                        // It never starts above the zone's own declared top.
                        actualLevel = transversalZoneItems[index].Ztop;
                    }
                }

            } while (index < transversalZoneItems.Count - 1 && transversalZoneItems[index] != this);
            // Beware of the "<" as there is 2 elements but only one cut...

            // We return the actual Level
            return actualLevel;
        }

        /// <summary>
        /// Computes the lower transversal level in the cage
        /// </summary>
        /// <returns></returns>
        public Length GetLowerTransversalLevel()
        {
            // We get all transversal zone in the cage, properly sorted from top to bottom
            var transversalZoneItems = ParentCage.GetSortedTransversalZones();

            // For some reasons, we might fail to deliver some length
            if (Double.IsNaN(ParentCageElement.Zbottom.Meters) ||
                Double.IsNaN(ParentCageElement.Ztop.Meters) || transversalZoneItems == null || transversalZoneItems.Count == 0)
            {
                return Length.Zero;
            }

            // We define the actual level item
            Length actualLevel;

            // Implement index keeper that auto-increment at each iteration
            int index;

            // Particular Case, there is just one element in the table of cages...
            if (transversalZoneItems.Count == 1)
            {
                // Single zone: the lowest grid point at or above the element bottom. For example,
                // Ztop 10 m, spacing 0.3 m and bottom 9 m: q = ceil(-10/3 - 1) = -4, so 8.8 m,
                // which is then clamped to 9 m.
                int q = (int)(Math.Ceiling((ParentCageElement.Zbottom.Meters - this.Ztop.Meters) / Spacing.Meters - 1));
                return Length.FromMeters(Math.Max(this.Ztop.Meters + q * Spacing.Meters, ParentCageElement.Zbottom.Meters));
            }
            // We loo at the lower level of any transversal zone
            index = -1;
            // Initialize to current value
            actualLevel = transversalZoneItems[0].Ztop;

            // Computation with no approximation, reserve the needed count at the bottom,
            // processed from actual level of the item below to the bottom level
            do
            {
                // Mirrors the upper-level walk: each zone's grid is carried down to the next
                // zone's top, or to its element bottom when the next zone starts below that
                // bottom.
                index++;
                // From the second zone on, the walk starts from that zone's first bar.
                if (index > 0)
                {
                    actualLevel = transversalZoneItems[index].GetUpperTransversalLevel();
                }

                double minLevel;
                if (transversalZoneItems[index + 1].Ztop.Meters < transversalZoneItems[index].ParentCageElement.Zbottom.Meters)
                {
                    minLevel = transversalZoneItems[index].ParentCageElement.Zbottom.Meters;  // bottom item : no rebar below
                }
                else
                {
                    minLevel = transversalZoneItems[index + 1].Ztop.Meters;
                }

                double quotient = (minLevel - actualLevel.Meters) / transversalZoneItems[index].Spacing.Meters;
                int q;

                if (Math.Abs(Math.Round(quotient) - quotient) < 0.0000001)
                {
                    q = Convert.ToInt32(Math.Round(quotient));
                }
                else
                {
                    q = (int)Math.Ceiling(quotient);
                }

                actualLevel += q * transversalZoneItems[index].Spacing;

                // If a further bar would still fit above the next zone's top and the element
                // bottom, the level is reset to the next zone's top.
                if ((actualLevel - transversalZoneItems[index].Spacing) > transversalZoneItems[index + 1].Ztop &&
                    (actualLevel - transversalZoneItems[index].Spacing) > transversalZoneItems[index].ParentCageElement.Zbottom)
                {
                    actualLevel = transversalZoneItems[index + 1].Ztop;
                }
            } while (index < transversalZoneItems.Count - 2 && transversalZoneItems[index] != this);

            // The last zone also extends its grid down to its own element bottom, using the same
            // rounding with snapping.
            if (transversalZoneItems[transversalZoneItems.Count - 1] == this)
            {
                actualLevel = GetUpperTransversalLevel();
                double quotient = (ParentCageElement.Zbottom.Meters - actualLevel.Meters) / Spacing.Meters;
                int q;

                if (Math.Abs(Math.Round(quotient) - quotient) < 0.0000001)
                {
                    q = Convert.ToInt32(Math.Round(quotient));
                }
                else
                {
                    q = (int)Math.Ceiling(quotient);
                }

                actualLevel += q * Spacing;
            }

            return actualLevel;
        }

        #endregion

        public abstract Mass GetMass();
        public abstract Area GetTranversalAvailableSection();
    }
}
