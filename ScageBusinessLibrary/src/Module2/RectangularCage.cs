/*
 * Represents a rectangular wall cage made of section geometry, cage properties, a list of bar
 * group positions and cage elements that hold longitudinal bars and transversal zones. Inner width
 * and thickness are the cage dimensions minus the largest overlapping hoop diameter and mandrel
 * found in any element. Those inner sizes drive the even spacing of group positions, the cover
 * and, through the group positions, cross tie sizes. Resizing the group list prunes bar items that
 * point at removed positions and respaces the groups; some queries index the group list and need
 * it non-empty.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.SharedCage;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ScageBusinessLibrary.Module2
{
    [Serializable]
    public class RectangularCage : Cage<IRectangularCageElement, IRectangularTransversalZone, IRectangularLongitudinalBar>, IRectangularCage
    {
        /// <summary>
        /// Wall section geometry, used for the cover, the steel ratio and the offset lever arm.
        /// </summary>
        private IRectangularSectionGeometry _wallGeom;

        public IRectangularCageResults CageResults { get; set; }

        public RectangularCage(IRectangularSectionGeometry geom)
        {
            _wallGeom = geom;
            BarGroupPositionItems = new List<IBarGroupPosition>();
            CageProperties = new CageProperties(this);
        }

        /// <summary>
        /// Order matters. Group positions are resized before elements are copied, so lookups by
        /// index, as CrossTie.PositionCode does, find a list of the same length. Positions are
        /// recomputed last because the recomputation inside SetBarItemsCount still saw the old
        /// elements. New group positions start blank, and existing ones are kept when the counts
        /// already match.
        /// </summary>
        public void CopyFrom(IRectangularCage cage)
        {
            HasChanged = cage.HasChanged;
            CageProperties = cage.CageProperties.GetCopy(this);
            SetBarItemsCount(cage.BarGroupPositionItems.Count, () => new BarGroupPosition(this));
            ConcretingColumnItems.Clear();
            foreach (var cw in cage.ConcretingColumnItems)
                AddConcretingColumn(cw.GetCopy(this));
            PersonnalizedLevels.Clear();
            foreach (var l in cage.PersonnalizedLevels)
                PersonnalizedLevels.Add(l);
            CageElementItems.Clear();
            foreach (var e in cage.CageElementItems)
                CageElementItems.Add(e.GetCopy(this));
            ComputeBarPositions();
        }
        public ICageProperties CageProperties { get; set; }
        /// <summary>
        /// Average bar section = mass / (7850 kg/m³ × total bar length). Longitudinal bars count
        /// once, and each transversal item counts once per level of its zone. Example: 78.5 kg over
        /// 100 m of bar gives 0.0001 m².
        /// </summary>
        protected override Area GetAverageSection()
        {
            double totalLength = 0;
            foreach (var cw in CageElementItems)
            {
                foreach (var l in cw.GetLongitudinalBarItems())
                    totalLength += l.GetTotalNeededBarLength().Meters;

                foreach (var tz in cw.GetTransversalZoneItems())
                {
                    var levelsCount = tz.GetTransversalLevels().Count;
                    foreach (var ct in tz.CrossTieItems)
                        totalLength += ct.GetTotalNeededBarLength().Meters * levelsCount;
                    foreach (var hp in tz.HoopItems)
                        totalLength += hp.GetTotalNeededBarLength().Meters * levelsCount;
                    foreach (var sf in tz.StirrupItems)
                        totalLength += sf.GetTotalNeededBarLength().Meters * levelsCount;
                    foreach (var hp in tz.OverlappingHoopItems)
                        totalLength += hp.GetTotalNeededBarLength().Meters * levelsCount;
                }
            }
            var section = GetMass().Kilograms / (7850 * totalLength);
            return Area.FromSquareMeters(section);
        }

        public List<IBarGroupPosition> BarGroupPositionItems { get; }

        public override void ComputeBarPositions()
        {
            CalculateGroupBarPosition();
        }
        /// <summary>
        /// Places the first group at the largest overlapping hoop diameter plus half the largest
        /// mandrel, then spreads the others evenly over the available width. Example: maxOver 0.012
        /// m, maxD 0.048 m, a 1.0 m width and 5 groups give 0.036, 0.286, 0.536, 0.786 and 1.036 m.
        /// A single group gets a spacing of zero.
        /// </summary>
        private void CalculateGroupBarPosition()
        {
            // Returning here also keeps GetAvailableWidthForGroupBarPosition from indexing an
            // empty list.
            if (BarGroupPositionItems.Count == 0) return;

            Length availableWidth = GetAvailableWidthForGroupBarPosition();

            double maxD = 0;
            double maxOver = 0;
            foreach (var ce in CageElementItems)
            {
                maxOver = Math.Max(maxOver, ce.GetMaxOverlappingOverallDiameter().Meters);
                maxD = Math.Max(maxD, ce.GetMaxOverlappingMandrel().Meters);
            }
            var leftPosition = maxOver + maxD / 2;
            var distBetweenGrp = BarGroupPositionItems.Count > 1 ? availableWidth.Meters / (BarGroupPositionItems.Count - 1) : 0;
            for (int i = 0; i < BarGroupPositionItems.Count; i++)
            {
                BarGroupPositionItems[i].LeftPosition = Length.FromMeters(leftPosition + i * distBetweenGrp);
            }
        }

        /// <summary>
        /// Subtracts the last group's width so that its right-hand column still fits inside the
        /// inner width; needs at least one group position.
        /// </summary>
        public Length GetAvailableWidthForGroupBarPosition()
        {
            return GetInnerWidth() - BarGroupPositionItems[BarGroupPositionItems.Count - 1].GetMaxGroupWidthForBothSide();
        }

        /// <summary>
        /// Example: width 0.3 m, maxOver 0.012 m and maxD 0.048 m give 0.3 − 0.024 − 0.048 = 0.228
        /// m. The two maxima may come from different elements.
        /// </summary>
        public Length GetInnerWidth()
        {
            double maxOver = 0;
            double maxD = 0;
            foreach (var ce in CageElementItems)
            {
                maxOver = Math.Max(maxOver, ce.GetMaxOverlappingOverallDiameter().Meters);
                maxD = Math.Max(maxD, ce.GetMaxOverlappingMandrel().Meters);
            }

            return CageProperties.Width -  Length.FromMeters(maxOver * 2)  - Length.FromMeters(maxD) ;
        }

        /// <summary>
        /// Unlike the inner width, no mandrel term is removed here.
        /// </summary>
        public Length GetInnerThickness()
        {
            double maxOverDia = 0;
            foreach (var ce in CageElementItems)
                maxOverDia = Math.Max(maxOverDia, ce.GetMaxOverlappingOverallDiameter().Meters);
            return CageProperties.Thickness - 2 * Length.FromMeters(maxOverDia);
        }

        /// <summary>
        /// Clear gap to the nearer neighbour group: the distance between LeftPositions, minus half
        /// the largest left-column diameter of the right-hand group of the pair, minus half the
        /// left-column diameter plus the full right-column diameter of the left-hand group. Without
        /// a group the result is NaN. A missing neighbour counts as double.MaxValue, so a single
        /// group yields double.MaxValue.
        /// </summary>
        public Length GetBarMinimalSideDistance(IBar bar)
        {
            if (bar.BarGroupPosition == null) return Length.FromMeters(double.NaN);

            var index = BarGroupPositionItems.IndexOf(bar.BarGroupPosition);
            double priorDist = double.MaxValue;
            double nextDist = double.MaxValue;
            #region Get prior bar distance
            if (index > 0)
            {
                var priorGPB = BarGroupPositionItems[index - 1];
                var dist = bar.BarGroupPosition.LeftPosition.Meters - priorGPB.LeftPosition.Meters; //the Z gap between the 2 pairs in m
                var longBar1Side = Math.Max(bar.BarGroupPosition.GetMaxOverallDiameterForBothSide(EnumInGroupPosition.LowerLeft).Meters,
                    bar.BarGroupPosition.GetMaxOverallDiameterForBothSide(EnumInGroupPosition.UpperLeft).Meters) / 2;
                var longBar2Side = Math.Max(priorGPB.GetMaxOverallDiameterForBothSide(EnumInGroupPosition.LowerLeft).Meters,
                priorGPB.GetMaxOverallDiameterForBothSide(EnumInGroupPosition.UpperLeft).Meters) / 2 +
                Math.Max(
                priorGPB.GetMaxOverallDiameterForBothSide(EnumInGroupPosition.LowerRight).Meters,
                priorGPB.GetMaxOverallDiameterForBothSide(EnumInGroupPosition.UpperRight).Meters);
                priorDist = dist - longBar1Side - longBar2Side;
            }
            #endregion

            #region Get next bar distance
            if (index < BarGroupPositionItems.Count - 1)
            {
                var nextGPB = BarGroupPositionItems[index + 1];
                var dist = nextGPB.LeftPosition.Meters - bar.BarGroupPosition.LeftPosition.Meters;
                var longBar1Side = Math.Max(bar.BarGroupPosition.GetMaxOverallDiameterForBothSide(EnumInGroupPosition.LowerLeft).Meters,
                    bar.BarGroupPosition.GetMaxOverallDiameterForBothSide(EnumInGroupPosition.UpperLeft).Meters) / 2
                    + Math.Max(bar.BarGroupPosition.GetMaxOverallDiameterForBothSide(EnumInGroupPosition.LowerRight).Meters,
                    bar.BarGroupPosition.GetMaxOverallDiameterForBothSide(EnumInGroupPosition.UpperRight).Meters);

                var longBar2Side = Math.Max(nextGPB.GetMaxOverallDiameterForBothSide(EnumInGroupPosition.LowerLeft).Meters,
                nextGPB.GetMaxOverallDiameterForBothSide(EnumInGroupPosition.UpperLeft).Meters) / 2;

                nextDist = dist - longBar1Side - longBar2Side;
            }
            #endregion
            return Length.FromMeters(Math.Min(priorDist, nextDist));
        }

        /// <summary>
        /// Example: wall thickness 0.25 m, cage thickness 0.2 m and maxOver 0.012 m give an inner
        /// thickness of 0.176 m and a cover of 0.037 m.
        /// </summary>
        public Length GetCoating()
        {
            return (_wallGeom.Thickness - GetInnerThickness()) / 2;
        }

        /// <summary>
        /// Enumerable.Max throws InvalidOperationException when there are no cage elements.
        /// </summary>
        public int GetMaxNumberOfLongitudinalBars(Shared.EnumSide side)
        {
            return CageElementItems.Max(x => x.GetLongitudinalBarItems().Where(y => y.Side == side).Count());
        }

        /// <summary>
        /// Leaves everything unchanged when the count already matches or no factory is given.
        /// Otherwise it grows or shrinks the list at its end, and a negative count clamps to zero.
        /// </summary>
        public void SetBarItemsCount(int length, Func<IBarGroupPosition> getNewBarGroupPosition)
        {
            if (length == BarGroupPositionItems.Count) return;

            if (getNewBarGroupPosition == null)
                return;

            if (length < 0) length = 0;
            while (BarGroupPositionItems.Count < length)
                BarGroupPositionItems.Add(getNewBarGroupPosition.Invoke());

            while (length < BarGroupPositionItems.Count)
            {
                BarGroupPositionItems.RemoveAt(BarGroupPositionItems.Count - 1);
            }

            foreach (var ce in CageElementItems)
            {
                foreach (var b in ce.GetLongitudinalBarItems())
                {
                    // i advances only when the item is kept, because RemoveAt shifts the next item
                    // into slot i.
                    for (int i = 0; i < b.BarItems.Count;)
                    {
                        if (BarGroupPositionItems.IndexOf(b.BarItems[i].BarGroupPosition) == -1)
                        {
                            b.BarItems.RemoveAt(i);
                        }
                        else
                            i++;
                    }
                }
            }
            // Respacing is needed because the available width depends on the last group.
            ComputeBarPositions();
        }

        /// <summary>
        /// Mass in kg divided by the wall volume in m³, so the value is in kg/m³.
        /// </summary>
        public override double SteelConcreteRatio => GetMass().Kilograms / (_wallGeom.Width.Meters * _wallGeom.Thickness.Meters * GetHeight().Meters);

        public int IndexOfGroupPosition(IBarGroupPosition groupPosition)
        {
            return BarGroupPositionItems.IndexOf(groupPosition);
        }

        /// <summary>
        /// For the bars returned at each longitudinal bar's Ztop, computes per side the
        /// area-weighted mean of cover plus bar radius; a side without bars counts as
        /// double.MaxValue. It keeps the smallest value for the left side, for the right side, and
        /// overall. The offset is then cotTheta × 0.9 × (wall thickness − smallest overall value) /
        /// 2.
        /// </summary>
        public void CalculateOffsetLength(double cotTheta, out UnitsNet.Length offset, out UnitsNet.Length leftDistance, out UnitsNet.Length rightDistance)
        {
            var coat = GetCoating();
            double weightDist1 = 0, leadCross1 = 0;
            double weightDist2 = 0, leadCross2 = 0;
            double rightDistance1 = double.MaxValue;
            double leftDistance1 = double.MaxValue;
            double rightDistance2 = double.MaxValue;
            foreach (var ce in CageElementItems)
            {
                foreach (var l in ce.GetLongitudinalBarItems())
                {
                    {
                        // The sums restart for every longitudinal bar, so each level is weighed on
                        // its own.
                        weightDist1 = 0; leadCross1 = 0;
                        weightDist2 = 0; leadCross2 = 0;
                        foreach (var b in GetLongitudinalBarAt(l.Ztop))
                        {
                            double weightDist = b.BarType.NominalSection.SquareMeters * (coat.Meters + b.BarType.OverallDiameter.Meters / 2);
                            double crossSectionArea = b.BarType.NominalSection.SquareMeters;
                            if (b.Side == Shared.EnumSide.Left)
                            {
                                weightDist1 += weightDist;
                                leadCross1 += crossSectionArea;
                            }
                            else
                            {
                                weightDist2 += weightDist;
                                leadCross2 += crossSectionArea;
                            }
                        }
                        // Example: a single 0.02 m bar with a 0.03 m cover gives 0.03 + 0.01 =
                        // 0.04 m.
                        var MCG1 = leadCross1 > 0 ? weightDist1 / leadCross1 : double.MaxValue;
                        var MCG2 = leadCross2 > 0 ? weightDist2 / leadCross2 : double.MaxValue;
                        rightDistance1 = Math.Min(rightDistance1, Math.Min(MCG1, MCG2));
                        leftDistance1 = Math.Min(leftDistance1, MCG1);
                        rightDistance2 = Math.Min(rightDistance2, MCG2);
                        foreach (var b in GetLongitudinalBarAt(l.Ztop))
                        {
                            double weightDist = b.BarType.NominalSection.SquareMeters * (coat.Meters + b.BarType.OverallDiameter.Meters / 2);
                            double crossSectionArea = b.BarType.NominalSection.SquareMeters;
                            if (b.Side == Shared.EnumSide.Left)
                            {
                                weightDist1 += weightDist;
                                leadCross1 += crossSectionArea;
                            }
                            else
                            {
                                weightDist2 += weightDist;
                                leadCross2 += crossSectionArea;
                            }
                        }
                        MCG1 = leadCross1 > 0 ? weightDist1 / leadCross1 : double.MaxValue;
                        MCG2 = leadCross2 > 0 ? weightDist2 / leadCross2 : double.MaxValue;
                        rightDistance1 = Math.Min(rightDistance1, Math.Min(MCG1, MCG2));
                        leftDistance1 = Math.Min(leftDistance1, MCG1);
                        rightDistance2 = Math.Min(rightDistance2, MCG2);
                    }
                }
            }
            // Example: wall 0.25 m and smallest value 0.04 m give 0.9 × 0.21 = 0.189 m; with
            // cotTheta 1 the offset is 0.0945 m.
            var HMG = .9 * (_wallGeom.Thickness.Meters - rightDistance1);
            offset = Length.FromMeters(cotTheta * HMG / 2);
            leftDistance = Length.FromMeters(leftDistance1);
            rightDistance = Length.FromMeters(rightDistance2);
        }
    }
}
