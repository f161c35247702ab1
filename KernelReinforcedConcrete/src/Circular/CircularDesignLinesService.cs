/*
 * One CircularService is built from the geometry and the wall materials. It is checked under each
 * load of the design parameters, in their order, with combined biaxial flexion and the parameters'
 * single longitudinal bar and transversal zone. Every result gets its loads attached, so an empty
 * load list gives an empty result list.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.KernelExchange;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Wall;

namespace KernelReinforcedConcrete.Circular
{
    /// <summary>
    /// Checks a circular section, reinforced by the bars and the transversal zone of its design
    /// parameters, under each of their loads with CircularService.
    /// </summary>
    public class CircularDesignLinesService
    {
        public List<ICircularLoadSectionResult> Calculate(ICircularDesignCalculationInput input)
        {
            var designParameters = input.CircularDesignParameter;
            // Built once and reused for every load, since geometry and materials do not change
            // between loads.
            var circularService = new CircularService(input.Geometry, input.WallMaterial.Concrete, input.WallMaterial.Steel);
            // The design parameters hold one bar and one zone, so each is wrapped in a one-element
            // list.
            var availableReinforcement = GetAvailableReinforcement(new List<ICircularLongitudinalBar>() { designParameters.LongitudinalBar },
                new List<ICircularTransversalZone>() { designParameters.TransversalZone });

            var results = new List<ICircularLoadSectionResult>();
            foreach (var loads in designParameters.Loads)
            {
                // AlphaE comes from the SLS situation's partial factors and GammaS from the ULS
                // situation's, so PartialFactors must hold both situations.
                var result = circularService.GetResults(designParameters.UlsSituation, designParameters.SlsSituation, EnumBendingMode.CombinedBiaxialFlexion,
                    loads.UlsTorsor, loads.SlsTorsor, input.WallMaterial.ConcreteDesignParameters,
                    input.WallMaterial.PartialFactors[designParameters.SlsSituation].AlphaE,
                    input.WallMaterial.PartialFactors[designParameters.UlsSituation].GammaS,
                    availableReinforcement, designParameters.SlsSigma, designParameters.WkMax,
                    true, true, true, true);
                // Attaching the loads lets the caller match each result to the loads it was
                // checked under.
                result.Loads = loads;
                results.Add(result);
            }
            return results;
        }

        /// <summary>
        /// Every bar of the given longitudinal bars counts with its whole section.
        /// </summary>
        public static IAvailableCircularReinforcement GetAvailableReinforcement(List<ICircularLongitudinalBar> longitudinalBars,
            List<ICircularTransversalZone> transversalZones)
        {
            // Runs parallel to longitudinalBars: entry i holds one ratio per bar item of bar i; a
            // bar with three items gives [1.0, 1.0, 1.0].
            var availableSectionRatio = new List<List<double>>();
            foreach (var longitudinalBar in longitudinalBars)
            {
                var ratios = new List<double>();
                longitudinalBar.BarItems.ForEach(x => ratios.Add(1.0));
                availableSectionRatio.Add(ratios);
            }

            return new AvailableCircularReinforcement()
            {
                AvailableCircularLongitudinalReinforcement = new AvailableCircularLongitudinalReinforcement()
                {
                    CircularLongitudinalBars = longitudinalBars,
                    AvailableSectionRatio = availableSectionRatio
                },
                CircularTransversalZone = transversalZones
            };
        }
    }
}
