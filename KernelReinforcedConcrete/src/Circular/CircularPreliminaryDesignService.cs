/*
 * Finds, for each pile named in the torsors, the first diameter and steel ratio whose four
 * interaction diagrams hold all of the pile's torsors. Calculate groups the torsors by pile name.
 * GetPileAnalysisResults sorts each torsor by combination and situation into one of four lists,
 * and adds its regular and inversed resultant. The diameters are tried in ascending order, and for
 * each one the steel ratios are tried in the order GetSteelRatios returns them. The search returns
 * at the first pair that IsEveryTorsorInside accepts for all four lists; that check uses
 * GetAllowableBending on the diagram points sorted by N.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular
{
    /// <summary>
    /// Circular preliminary design: for each pile, the smallest diameter of the research
    /// parameters, then the smallest steel ratio, whose interaction diagrams hold every torsor of
    /// the pile in its own limit state and situation.
    /// </summary>
    public class CircularPreliminaryDesignService
    {
        public IModule1CircularPreliminaryDesignResults Calculate(IModule1CircularPreliminaryDesignInput input)
        {
            var results = new Module1CircularPreliminaryDesignResults();
            // Gives one result per distinct pile name, in the order each name first appears.
            foreach (var pileTorsors in input.CircularTorsorItems.GroupBy(x => x.PileName))
            {
                results.PileAnalysisResultItems.Add(GetPileAnalysisResults(input, pileTorsors.Key, pileTorsors.ToList()));
            }
            return results;
        }

        private ICircularPreliminaryDesignPileAnalysisResults GetPileAnalysisResults(IModule1CircularPreliminaryDesignInput input, string pileName,
            List<ICircularTorsorPreliminaryDesign> torsorItems)
        {
            var researchParameters = input.ResearchParameters;
            // Without a solution the sizes stay at zero and IsThereASolution false.
            var pileResults = new CircularPreliminaryDesignPileAnalysisResults() { PileName = pileName };

            // The section is symmetric about its centre: each torsor is kept as its resultant N and
            // bending moment, regular and inversed.
            var circularService = new CircularService(null, null, null);
            // Each torsor adds two entries to its list, so every list holds an even count.
            foreach (var item in torsorItems)
            {
                // The service is built without a section or materials, and only its resultant
                // methods are called here.
                var regular = circularService.GetRegularResultantTorsor(item.CircularTorsor, EnumBendingMode.CombinedBiaxialFlexion);
                var inversed = circularService.GetInversedResultantTorsor(item.CircularTorsor, EnumBendingMode.CombinedBiaxialFlexion);
                GetResultantTorsorItems(pileResults, item).AddRange(new IAppliedTorsor[] { regular, inversed });
            }

            // Ascending diameters make the first solution the smallest diameter.
            foreach (var diameter in researchParameters.DiameterItems.Select(x => x.Value).OrderBy(x => x.Meters))
            {
                // Example: a diameter of 0.8 m gives π·0.64/4 ≈ 0.503 m².
                var concreteArea = Area.FromSquareMeters(Math.PI * Math.Pow(diameter.Meters, 2) / 4);
                var steelRatios = CircularInteractionDiagramService.GetSteelRatios(
                    CircularInteractionDiagramService.GetMinimumLongitudinalSteelRatio(researchParameters.MinimumLongitudinalSteelRatioType, researchParameters.LongitudinalRatioSteelMin, diameter),
                    CircularInteractionDiagramService.GetMaximumLongitudinalSteelRatio(researchParameters.MaximumLongitudinalSteelRatioType, researchParameters.LongitudinalRatioSteelMax),
                    researchParameters.RatioSteelNumberOfValues);
                // The first ratio that passes wins; the return skips the remaining ratios and
                // diameters.
                foreach (var steelRatio in steelRatios)
                {
                    var diagrams = new CircularPreliminaryDesignSteelRatioAnalysisResults() { SteelRatio = steelRatio };
                    CircularInteractionDiagramService.FillInteractionDiagrams(diagrams, input.WallMaterial, diameter, steelRatio, researchParameters);
                    // The ULS persistent list is checked against the transient diagram. An empty
                    // list passes, and && stops at the first diagram that fails.
                    if (IsEveryTorsorInside(pileResults.UlsPersistentResultantTorsorItems, diagrams.UlsTransientInteractionDiagram)
                        && IsEveryTorsorInside(pileResults.UlsAccidentalResultantTorsorItems, diagrams.UlsAccidentalInteractionDiagram)
                        && IsEveryTorsorInside(pileResults.SlsFrequentResultantTorsorItems, diagrams.SlsFrequentInteractionDiagram)
                        && IsEveryTorsorInside(pileResults.SlsQuasiPermanentResultantTorsorItems, diagrams.SlsQuasiPermanentInteractionDiagram))
                    {
                        pileResults.IsThereASolution = true;
                        pileResults.MinimumDiameter = diameter;
                        pileResults.LongitudinalMinimumSteelRatio = steelRatio;
                        // Example: a ratio of 0.01 on 0.503 m² gives ≈ 50.3 cm².
                        pileResults.LongitudinalMinimumSteelSection = steelRatio * concreteArea;
                        // NF P94-262 sets no minimum transversal section by area for a bored pile (as circular module 1).
                        pileResults.TransversalSteelSection = researchParameters.MinimumTransversalSteelRatioType == EnumSteelRatioType.Personalized
                            ? researchParameters.TransversalRatioMin * concreteArea : Area.Zero;
                        // The diagrams kept are the ones of the accepted diameter and ratio only.
                        pileResults.UlsTransientInteractionDiagram = diagrams.UlsTransientInteractionDiagram;
                        pileResults.UlsAccidentalInteractionDiagram = diagrams.UlsAccidentalInteractionDiagram;
                        pileResults.SlsFrequentInteractionDiagram = diagrams.SlsFrequentInteractionDiagram;
                        pileResults.SlsQuasiPermanentInteractionDiagram = diagrams.SlsQuasiPermanentInteractionDiagram;
                        return pileResults;
                    }
                }
            }
            // When no pair passes, the result has only the pile name, the torsor lists and
            // IsThereASolution left false.
            return pileResults;
        }

        /// <summary>
        /// Returns the list itself, so the caller's AddRange fills pileResults. ULS torsors that
        /// are not accidental go to the persistent list, and SLS torsors that are not permanent go
        /// to the frequent list.
        /// </summary>
        private static List<IAppliedTorsor> GetResultantTorsorItems(ICircularPreliminaryDesignPileAnalysisResults pileResults, ICircularTorsorPreliminaryDesign item)
        {
            if (item.Combination == EnumSlsUls.Uls)
            {
                return item.UlsSituation == EnumUlsSituation.Accidental ? pileResults.UlsAccidentalResultantTorsorItems : pileResults.UlsPersistentResultantTorsorItems;
            }
            return item.SlsSituation == EnumSlsSituation.Permanent ? pileResults.SlsQuasiPermanentResultantTorsorItems : pileResults.SlsFrequentResultantTorsorItems;
        }

        /// <summary>
        /// A torsor is inside when its N lies within the diagram and its bending moment does not
        /// exceed the one the diagram reaches at that N.
        /// </summary>
        public static bool IsEveryTorsorInside(List<IAppliedTorsor> torsors, List<IInteractionDiagramSegment> diagram)
        {
            // The points of every segment are merged into one list sorted by N only, whatever
            // segment they came from.
            var points = diagram.SelectMany(x => x.Points).OrderBy(x => x.N.Meganewtons).ToList();
            foreach (var torsor in torsors)
            {
                var allowableBending = GetAllowableBending(torsor.N, points);
                // A torsor fails when its N lies outside the diagram, or when its moment is larger
                // in absolute value; signs are ignored on both sides.
                if (allowableBending == null || Math.Abs(torsor.Mres.MeganewtonMeters) > Math.Abs(allowableBending.Value.MeganewtonMeters))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The bending moment of the diagram at n, interpolated between the two points around it;
        /// null when n is outside the diagram.
        /// </summary>
        public static Torque? GetAllowableBending(Force n, List<IResistantResultantTorsor> pointsSortedByN)
        {
            // Fewer than two points give no pair, so the result is null. When n equals an inner
            // point's N, the lower pair is the one used.
            for (int i = 0; i < pointsSortedByN.Count - 1; i++)
            {
                var point = pointsSortedByN[i];
                var nextPoint = pointsSortedByN[i + 1];
                if (point.N <= n && n <= nextPoint.N)
                {
                    // Two points at the same N would leave the interpolation without a span; the
                    // smaller absolute moment of the two is taken.
                    if (nextPoint.N.Meganewtons == point.N.Meganewtons)
                        return Torque.FromMeganewtonMeters(Math.Min(Math.Abs(point.M.MeganewtonMeters), Math.Abs(nextPoint.M.MeganewtonMeters)));
                    // Unlike the branch above, this value keeps its sign; IsEveryTorsorInside
                    // compares absolute values.
                    return Torque.FromMeganewtonMeters(DalveNo.DiagramManager.CalculationTools2D.GetInterpolatedValue(n.Meganewtons,
                        point.N.Meganewtons, point.M.MeganewtonMeters, nextPoint.N.Meganewtons, nextPoint.M.MeganewtonMeters));
                }
            }
            // Reached when n is below the first point, above the last one, or falls in no pair.
            return null;
        }
    }
}
