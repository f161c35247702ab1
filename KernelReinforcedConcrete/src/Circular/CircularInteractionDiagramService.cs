using System.Collections.Generic;
using KernelReinforcedConcrete.Circular.Shared;
using KernelReinforcedConcrete.Circular.SlsFlexural;
using KernelReinforcedConcrete.Circular.UlsFlexural;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular
{
    /// <summary>
    /// Interaction diagrams of circular sections whose longitudinal steel is a continuous ring at
    /// the research parameters' distance from the edge: one set per diameter and steel ratio, for
    /// both ULS situations and both SLS situations.
    /// </summary>
    public class CircularInteractionDiagramService
    {
        public IModule1CircularInteractionDiagramResults Calculate(IModule1CircularInteractionDiagramInput input)
        {
            var researchParameters = input.ResearchParameters;
            var results = new Module1CircularInteractionDiagramResults();
            foreach (var diameter in researchParameters.DiameterItems)
            {
                var diameterResults = new CircularPreliminaryDesignDiameterAnalysisResults() { Diameter = diameter.Value };
                foreach (var steelRatio in GetSteelRatios(GetMinimumLongitudinalSteelRatio(researchParameters.MinimumLongitudinalSteelRatioType, researchParameters.MinRatio, diameter.Value),
                    GetMaximumLongitudinalSteelRatio(researchParameters.MaximumLongitudinalSteelRatioType, researchParameters.MaxRatio), researchParameters.RatioSteelNumberOfValues))
                {
                    var steelRatioResults = new CircularPreliminaryDesignSteelRatioAnalysisResults() { SteelRatio = steelRatio };
                    FillInteractionDiagrams(steelRatioResults, input.WallMaterial, diameter.Value, steelRatio, researchParameters);
                    diameterResults.SteelRatioAnalysisResults.Add(steelRatioResults);
                }
                results.DiameterAnalysisResultItems.Add(diameterResults);
            }
            return results;
        }

        /// <summary>
        /// The user's minimum longitudinal steel ratio under Personalized, otherwise NF P94-262's for a bored pile of that
        /// diameter: the minimal section of circular module 1 over the concrete section.
        /// </summary>
        public static double GetMinimumLongitudinalSteelRatio(EnumSteelRatioType ratioType, double personalizedRatio, Length diameter)
        {
            var concreteArea = new CircularSection(diameter).Area;
            return ratioType == EnumSteelRatioType.Personalized ? personalizedRatio : CircularModule1Service.GetMinimalLongitudinalSteelSection(concreteArea) / concreteArea;
        }

        /// <summary>
        /// The user's maximum longitudinal steel ratio under Personalized, otherwise NF P94-262's for a bored pile: the
        /// Eurocode 2 maximum (9.5.2), 4 % of the concrete section.
        /// </summary>
        public static double GetMaximumLongitudinalSteelRatio(EnumSteelRatioType ratioType, double personalizedRatio)
        {
            return ratioType == EnumSteelRatioType.Personalized ? personalizedRatio : 0.04;
        }

        /// <summary>
        /// numberOfValues ratios evenly spread from the minimum to the maximum, both included; a
        /// single value gives the minimum.
        /// </summary>
        public static List<double> GetSteelRatios(double minRatio, double maxRatio, int numberOfValues)
        {
            var ratios = new List<double>();
            if (numberOfValues <= 1)
            {
                ratios.Add(minRatio);
                return ratios;
            }
            for (int i = 0; i < numberOfValues; i++)
            {
                ratios.Add(minRatio + (maxRatio - minRatio) * i / (numberOfValues - 1));
            }
            return ratios;
        }

        /// <summary>
        /// The four interaction diagrams of one diameter and steel ratio.
        /// </summary>
        public static void FillInteractionDiagrams(IAbstractCircularPreliminaryDesignAnalysisResults results, IWallMaterial wallMaterial,
            Length diameter, double steelRatio, IAbstractCircularPreliminaryDesignResearchParameters researchParameters)
        {
            var steelReinforcement = new CircularSteelReinforcementDescription(researchParameters.SteelPositionFromEdge, steelRatio, diameter);
            results.UlsTransientInteractionDiagram = GetUlsInteractionDiagram(wallMaterial, diameter, steelReinforcement, EnumUlsSituation.Transient);
            results.UlsAccidentalInteractionDiagram = GetUlsInteractionDiagram(wallMaterial, diameter, steelReinforcement, EnumUlsSituation.Accidental);
            results.SlsFrequentInteractionDiagram = GetSlsInteractionDiagram(wallMaterial, diameter, steelReinforcement, EnumSlsSituation.Frequent, researchParameters.SteelSlsAllowedStress);
            results.SlsQuasiPermanentInteractionDiagram = GetSlsInteractionDiagram(wallMaterial, diameter, steelReinforcement, EnumSlsSituation.Permanent, researchParameters.SteelSlsAllowedStress);
        }

        /// <summary>
        /// The section is symmetric about its centre, so the diagram is drawn for a bending about x;
        /// its segments are the strain regions of the positive diagram.
        /// </summary>
        public static List<IInteractionDiagramSegment> GetUlsInteractionDiagram(IWallMaterial wallMaterial, Length diameter,
            ICircularSteelReinforcementDescription steelReinforcement, EnumUlsSituation ulsSituation)
        {
            var partialFactors = wallMaterial.PartialFactors[ulsSituation];
            var input = new CircularUlsFlexuralInput()
            {
                ConcreteDesign = new ConcreteDesign(wallMaterial.Concrete, wallMaterial.ConcreteDesignParameters),
                SteelDesign = new SteelDesign(wallMaterial.Steel, partialFactors.GammaS, partialFactors.AlphaE),
                CircularSection = new CircularSection(diameter),
                UlsSituation = ulsSituation,
                SteelReinforcement = steelReinforcement,
                UlsResultantTorsor = GetBendingAboutX(),
                IncludeInversedDiagrams = false
            };
            var ulsFlexuralResults = new CircularUlsFlexuralService().GetCircularUlsFlexuralResults(input);
            return new CircularUlsInteractionDiagramGenerator().GetUlsInteractionDiagram(ulsFlexuralResults).UlsPositiveInteractionDiagram;
        }

        /// <summary>
        /// One segment: the positive SLS diagram drawn from the tangent line of a bending about x.
        /// </summary>
        public static List<IInteractionDiagramSegment> GetSlsInteractionDiagram(IWallMaterial wallMaterial, Length diameter,
            ICircularSteelReinforcementDescription steelReinforcement, EnumSlsSituation slsSituation, Pressure steelSlsAllowedStress)
        {
            var concreteDesignParameters = wallMaterial.ConcreteDesignParameters;
            // The same per-bar limit as the section checks of CircularService.
            var steelSlsAllowedStressPerBar = steelSlsAllowedStress / 1000 * 600;
            var slsFlexuralService = new CircularSlsFlexuralService(new CircularSection(diameter), steelReinforcement,
                wallMaterial.PartialFactors[slsSituation].AlphaE, slsSituation, concreteDesignParameters.SlsSigmaMaxAllowed.Value,
                concreteDesignParameters.SlsSigmaMeanAllowed.Value, steelSlsAllowedStress, steelSlsAllowedStressPerBar,
                concreteDesignParameters.EnsureMeanStress);
            var torsor = GetBendingAboutX();
            var singleDiagram = slsFlexuralService.GetSlsStressDiagram(torsor, false);
            var interactionDiagram = slsFlexuralService.GetInteractionDiagramResultsWithoutIteration(torsor,
                singleDiagram.SlsStressDiagram.SlsStressDiagramLine.TangentParallelAxisToNeutralAxis, false);
            return new List<IInteractionDiagramSegment>() { interactionDiagram.SlsPositiveInteractionDiagram };
        }

        private static AppliedTorsor GetBendingAboutX()
        {
            return new AppliedTorsor(Force.Zero, Torque.FromMeganewtonMeters(1), Torque.Zero, Force.Zero, Force.Zero, EnumFlexionMode.SimpleFlexionAboutX);
        }
    }
}
