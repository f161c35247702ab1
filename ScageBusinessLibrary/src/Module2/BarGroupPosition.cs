/*
 * Describes one group position of longitudinal bars across the cage width, with four slots (lower
 * or upper, left or right) on each wall side, placed at LeftPosition. Each size query walks the
 * parent cage's elements and takes the largest bar diameter found in a slot, so results follow the
 * current bars. GetGroupWidth turns the slot diameters of one side into the horizontal spacing
 * between the left and right bar columns. The width queries add bar radii to that spacing, and the
 * BothSide variants keep the larger of the Left and Right results.
 */
using ScageBusinessLibrary.SharedCage;
using System;
using System.Linq;
using UnitsNet;



namespace ScageBusinessLibrary.Module2
{
    [Serializable]
    public class BarGroupPosition : IBarGroupPosition
    {
        /// <summary>
        /// Excluded from serialization; every diameter query below reads the elements of this cage.
        /// </summary>
        [NonSerialized]
        private readonly IRectangularCage _parentCage;
        public BarGroupPosition(IRectangularCage parentCage)
        {
            _parentCage = parentCage;
        }
        #region Definition of the position as seen from inside the lattice
        /// <summary>
        /// Written by the cage when it spaces its groups evenly, and read by it to measure the gap
        /// between neighbouring groups.
        /// </summary>
        public Length LeftPosition { get; set; }
        #endregion

        #region Definition du positionnement de face
        public Length DistanceFromSide { get; set; }
        #endregion

        /// <summary>
        /// Puts the two left-column slots first and the two right-column slots after; the Left side
        /// lists the lower slot of each column first, any other side the upper one. GetGroupWidth
        /// relies on indexes 0 and 1 being one column and 2 and 3 the other.
        /// </summary>
        public EnumInGroupPosition[] GetPositionningOrder(Shared.EnumSide side)
        {
            if (side == Shared.EnumSide.Left)
                return new[] { EnumInGroupPosition.LowerLeft, EnumInGroupPosition.UpperLeft, EnumInGroupPosition.LowerRight, EnumInGroupPosition.UpperRight };
            return new[] { EnumInGroupPosition.UpperLeft, EnumInGroupPosition.LowerLeft, EnumInGroupPosition.UpperRight, EnumInGroupPosition.LowerRight };
        }

        public Length GetGroupWidth(Shared.EnumSide onSide)
        {
            var gOrder = GetPositionningOrder(onSide);
            var maxDia1 = GetMaxOverallDiameter(gOrder[0], onSide).Meters;
            var maxDia3 = GetMaxOverallDiameter(gOrder[2], onSide).Meters;
            var maxDia2 = GetMaxOverallDiameter(gOrder[1], onSide).Meters;
            var maxDia4 = GetMaxOverallDiameter(gOrder[3], onSide).Meters;

            #region Estimation
            var maxLeftDia = Math.Max(maxDia1, maxDia2);
            var maxRightDia = Math.Max(maxDia3, maxDia4);
            double result = 0;
            // With either column empty there is no spacing to compute, and the width stays zero.
            if (maxLeftDia != 0 && maxRightDia != 0)
            {
                double distance1, distance2, distance3;
                if (maxDia4 == 0)
                {
                    if (maxDia1 >= maxDia3 || maxDia2 < maxDia1)
                    {
                        distance1 = maxDia1 / 2;
                        distance3 = maxDia1 / 2 + maxDia3 / 2;
                    }
                    else
                    {
                        distance1 = maxDia1 + maxDia2 / 2;
                        distance3 = maxDia2 / 2 + maxDia3 / 2;

                    }
                    distance2 = maxDia3 / 2;
                }
                else
                {
                    if (maxDia3 >= maxDia1 || maxDia4 < maxDia3)
                    {
                        distance1 = maxDia3 / 2;
                        distance3 = maxDia3 / 2 + maxDia1 / 2;
                    }
                    else
                    {
                        distance1 = maxDia3 + maxDia4 / 2;
                        distance3 = maxDia4 / 2 + maxDia1 / 2;

                    }
                    distance2 = maxDia1 / 2;
                }
                // Pythagoras: the horizontal leg of a triangle with hypotenuse distance3 (a sum of
                // two radii) and vertical leg distance1 − distance2. Example with maxDia4 zero: d1
                // = 0.02 and d3 = 0.02 take the first branch, giving distance1 = 0.01, distance2 =
                // 0.01 and distance3 = 0.02, so the width is 0.02 m. With d1 = 0.01, d2 = 0.02 and
                // d3 = 0.02 the else branch gives 0.02, 0.01 and 0.02, so the width is √0.0003 ≈
                // 0.0173 m.
                result = Math.Sqrt(Math.Pow(distance3, 2) - Math.Pow(distance1 - distance2, 2));
                
            }

            return Length.FromMeters(result);
            #endregion
        }

        /// <summary>
        /// Returns zero when no element has a bar in this slot on this side.
        /// </summary>
        public Length GetMaxOverallDiameter(EnumInGroupPosition positionInGroup, Shared.EnumSide onSide)
        {
            double dia = 0;
            foreach (var ce in _parentCage.CageElementItems)
                dia = Math.Max(dia, ce.GetMaxOverallDiameter(this, positionInGroup, onSide).Meters);
            return Length.FromMeters(dia);
        }
        public Length GetMaxGroupOverallWidthForBothSide(Length fromTop, Length toBottom)
        {
            double dia = 0;
            foreach (var ce in _parentCage.CageElementItems)
            {
                var lDia = GetMaxGroupOverallWidth(ce, Shared.EnumSide.Left, fromTop, toBottom);
                var rDia = GetMaxGroupOverallWidth(ce, Shared.EnumSide.Right, fromTop, toBottom);
                dia = Math.Max(dia, Math.Max(lDia.Meters, rDia.Meters));
            }
            return Length.FromMeters(dia);
        }

        /// <summary>
        /// The spacing comes from GetGroupWidth, which covers every element over the whole height,
        /// while the two radii come only from this element's bars in the range. Example: spacing
        /// 0.02 m, left bar 0.02 m and right bar 0.016 m give 0.01 + 0.008 + 0.02 = 0.038 m.
        /// </summary>
        private Length GetMaxGroupOverallWidth(IRectangularCageElement cageElement, Shared.EnumSide onSide, Length fromTop, Length toBottom)
        {
            var groupWidth = GetGroupWidth(onSide);
            var LL = cageElement.GetLongitudinalBarWithMaxOverallDiameter(this, EnumInGroupPosition.LowerLeft, onSide, fromTop, toBottom);
            var LR = cageElement.GetLongitudinalBarWithMaxOverallDiameter(this, EnumInGroupPosition.LowerRight, onSide, fromTop, toBottom);
            var UL = cageElement.GetLongitudinalBarWithMaxOverallDiameter(this, EnumInGroupPosition.UpperLeft, onSide, fromTop, toBottom);
            var UR = cageElement.GetLongitudinalBarWithMaxOverallDiameter(this, EnumInGroupPosition.UpperRight, onSide, fromTop, toBottom);

            // A missing bar or bar type makes the nullable chain null, and it counts as a zero
            // radius.
            var maxDiaL = Math.Max((LL?.BarType?.OverallDiameter.Meters * 1d) / 2 ?? 0, (UL?.BarType?.OverallDiameter.Meters * 1d) / 2 ?? 0);
            var maxDiaR = Math.Max((LR?.BarType?.OverallDiameter.Meters * 1d) / 2 ?? 0, (UR?.BarType?.OverallDiameter.Meters * 1d) / 2 ?? 0);
            return Length.FromMeters(maxDiaL) + Length.FromMeters(maxDiaR) + groupWidth;
        }

        /// <summary>
        /// Only a strictly larger diameter replaces the pick, so ties keep the first bar found.
        /// Returns null when no element has a bar with a positive diameter in this slot and range.
        /// </summary>
        public IRectangularLongitudinalBar GetLongitudinalBarWithMaxOverallDiameter(EnumInGroupPosition positionInGroup, Shared.EnumSide onSide, Length fromTop, Length toBottom)
        {
            double dia = 0;
            IRectangularLongitudinalBar foundBar = null;
            foreach (var ce in _parentCage.CageElementItems)
            {
                var b = ce.GetLongitudinalBarWithMaxOverallDiameter(this, positionInGroup, onSide, fromTop, toBottom);
                if (b != null)
                    if (dia < b.BarType.OverallDiameter.Meters)
                    {
                        dia = b.BarType.OverallDiameter.Meters;
                        foundBar = b;
                    }
            }
            return foundBar;
        }

        public Length GetMaxGroupWidthForBothSide()
        {
            return Length.FromMeters(Math.Max(GetGroupWidth(Shared.EnumSide.Left).Meters, GetGroupWidth(Shared.EnumSide.Right).Meters));
        }

        public Length GetMaxOverallDiameterForBothSide(EnumInGroupPosition inGroupPosition)
        {
            return Length.FromMeters(Math.Max(GetMaxOverallDiameter(inGroupPosition, Shared.EnumSide.Left).Meters,
                            GetMaxOverallDiameter(inGroupPosition, Shared.EnumSide.Right).Meters));
        }
    }
}
