/*
 * A height slice of a rectangular cage between Zbottom and Ztop that owns longitudinal bars and
 * transversal zones. Its queries serve the group positions: the largest bar in a slot and side,
 * optionally limited to a height range. It also reports the largest overlapping hoop diameter and
 * mandrel across its zones, which the cage uses for its inner sizes.
 */
using ScageBusinessLibrary.SharedCage;
using System;
using System.Linq;
using UnitsNet;

namespace ScageBusinessLibrary.Module2
{
    [Serializable]
    public class RectangularCageElement : CageElement<IRectangularTransversalZone, IRectangularLongitudinalBar>, IRectangularCageElement
    {

        public RectangularCageElement(IRectangularCage parentCage) : base(parentCage) { }
        public IRectangularCage ParentRectangularCage => ParentCage as IRectangularCage;

        public EnumSectionZone SelectedSectionZoneDisplayed { get; set; }
        /// <summary>
        /// Copies the number, heights, bars and zones. Each bar and zone copy is bound to the new
        /// element, and the new element to the given cage.
        /// </summary>
        public IRectangularCageElement GetCopy(IRectangularCage parent)
        {
            var result = new RectangularCageElement(parent);
            result.Number = Number;
            result.Ztop = Ztop;
            result.Zbottom = Zbottom;
            foreach (var lb in _longitudinalBarItems)
                result.AddLongitudinalBar(lb.GetCopy(result), false);
            foreach (var tz in _transversalZoneItems)
                result.AddTransversalZone(tz.GetCopy(result));
            return result;
        }

        /// <summary>
        /// Sums the masses of all transversal zones and longitudinal bars.
        /// </summary>
        public override Mass GetMass()
        {
            Mass mass = Mass.Zero;
            foreach (var tz in _transversalZoneItems)
                mass += tz.GetMass();
            foreach (var lb in _longitudinalBarItems)
                mass += lb.GetMass();
            return mass;
        }

        /// <summary>
        /// A bar counts only if it is on the requested side and reports the requested group
        /// position and slot; the result is zero when none does.
        /// </summary>
        public Length GetMaxOverallDiameter(IBarGroupPosition barGroupPosition, EnumInGroupPosition positionInGroup, Shared.EnumSide side)
        {
            double dia = 0;
            foreach (var lb in _longitudinalBarItems)
            {
                if (lb.Side == side && lb.IsInGroupPosition(barGroupPosition, positionInGroup))
                    dia = Math.Max(dia, lb.BarType.OverallDiameter.Meters);
            }
            return Length.FromMeters(dia);
        }

        public Length GetMaxOverlappingMandrel()
        {
            double dia = 0;
            foreach (var tz in _transversalZoneItems)
                dia = Math.Max(dia, tz.GetMaxOverlappingMandrel().Meters);
            return Length.FromMeters(dia);
        }

        /// <summary>
        /// Skips bars lying wholly outside the range, meaning the top is below toBottom or the
        /// bottom is above fromTop; a bar that only touches a boundary is kept. Example: a 1 to 3 m
        /// range skips a bar from 0 to 0.9 m and keeps one from 0.5 to 2 m. Only a strictly larger
        /// diameter replaces the pick, so ties keep the first bar and zero-diameter bars are never
        /// returned.
        /// </summary>
        public IRectangularLongitudinalBar GetLongitudinalBarWithMaxOverallDiameter(IBarGroupPosition barGroupPosition, EnumInGroupPosition positionInGroup, Shared.EnumSide onSide, Length fromTop, Length toBottom)
        {
            double dia = 0;
            IRectangularLongitudinalBar foundBar = null;
            foreach (var lb in _longitudinalBarItems)
            {
                if ((lb.Ztop < toBottom) ||
                    (lb.Zbottom > fromTop)) continue;

                if (lb.Side == onSide && lb.IsInGroupPosition(barGroupPosition, positionInGroup))
                {
                    if (dia < lb.BarType.OverallDiameter.Meters)
                    {
                        dia = Math.Max(dia, lb.BarType.OverallDiameter.Meters);
                        foundBar = lb;
                    }
                }
            }
            return foundBar;
        }

        /// <summary>
        /// Returns zero when the element has no transversal zones.
        /// </summary>
        public Length GetMaxOverlappingOverallDiameter()
        {
            double dia = 0;
            foreach (var tz in _transversalZoneItems)
                dia = Math.Max(dia, tz.GetMaxOverlappingOverallDiameter().Meters);
            return Length.FromMeters(dia);
        }
    }
}
