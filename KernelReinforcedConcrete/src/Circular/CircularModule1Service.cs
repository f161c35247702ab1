/*
 * Builds the results of one envelope from the load sections of every phase, and checks each
 * section against the circular cage when the reinforced-concrete calculation is asked for.
 * Calculate makes one envelope and one CircularService and loops over the phases. In each phase it
 * first fills empty levels, then shifts the moment diagrams if asked, and then gets one result per
 * load section from GetLoadSectionResult or an empty one. The load sections are changed in place
 * and then attached to the results. GetCageResults runs last and reads the same levels of every
 * phase.
 */
using System.Collections.Generic;
using System.Linq;
using KernelReinforcedConcrete.Shared;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Shared;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular
{
    /// <summary>
    /// Circular module 1: the loads of every phase of one envelope and, when the cage is valid,
    /// each load section checked with CircularService against the cage bars and transversal zone
    /// found at its level, with the SLS limits of the envelope's zones.
    /// </summary>
    public class CircularModule1Service
    {
        public IModule1CircularResults Calculate(IModule1CircularInput input)
        {
            // The flag is copied so that a reader of the results can tell whether the load results
            // hold a check or are empty.
            var results = new Module1CircularResults() { IsReinforcedConcreteCalculationDone = input.DoReinforcedConcreteCalculation };
            // The envelope is built from the input's situations and zones, not from a phase, so
            // every phase is checked against the same SLS limits.
            var envelope = new Envelope() { UlsSituation = input.UlsSituation, SlsSituation = input.SlsSituation };
            envelope.SigmaSlsZones.AddRange(input.SigmaSlsZones);
            // One service is shared by every load section of every phase.
            var circularService = new CircularService(input.CircularSection, input.WallMaterial.Concrete, input.WallMaterial.Steel);

            foreach (var phase in input.PhasesItems)
            {
                // An empty phase skips interpolation and gives a phase result with no load
                // results.
                if (phase.CircularLoadsSection.Count > 0)
                {
                    // Levels left without loads take the values interpolated between their
                    // neighbours.
                    LoadsSectionsHelpers.InterpolateEmptyTorsors(phase.CircularLoadsSection);
                }
                // Shifting comes after interpolation, so the interpolated levels are shifted too.
                // Only the bending moments are shifted: Mx and My, ULS and SLS, with each positive
                // moment paired with true and each negative one with false.
                if (input.RecalculateShiftedDiagrams)
                {
                    // The shifted loads are the ones returned, and sent back when the diagrams are
                    // not recalculated.
                    ShiftedDiagramService.Shift(phase.CircularLoadsSection, x => x.Level, input.OffsetLength,
                        (x => x.UlsTorsor.MxPos, (x, m) => x.UlsTorsor.MxPos = m, true), (x => x.UlsTorsor.MxNeg, (x, m) => x.UlsTorsor.MxNeg = m, false),
                        (x => x.UlsTorsor.MyPos, (x, m) => x.UlsTorsor.MyPos = m, true), (x => x.UlsTorsor.MyNeg, (x, m) => x.UlsTorsor.MyNeg = m, false),
                        (x => x.SlsTorsor.MxPos, (x, m) => x.SlsTorsor.MxPos = m, true), (x => x.SlsTorsor.MxNeg, (x, m) => x.SlsTorsor.MxNeg = m, false),
                        (x => x.SlsTorsor.MyPos, (x, m) => x.SlsTorsor.MyPos = m, true), (x => x.SlsTorsor.MyNeg, (x, m) => x.SlsTorsor.MyNeg = m, false));
                }

                var phaseResult = new CircularPhaseResult() { BendingMode = phase.BendingMode };
                foreach (var loads in phase.CircularLoadsSection)
                {
                    // With the calculation off, each section still gets an empty result, so a
                    // phase keeps one result per load section.
                    ICircularLoadSectionResult loadResult = input.DoReinforcedConcreteCalculation
                        ? GetLoadSectionResult(input, envelope, circularService, phase.BendingMode, loads)
                        : new CircularLoadSectionResult();
                    // Set after either branch, so an empty result also carries its loads.
                    loadResult.Loads = loads;
                    phaseResult.LoadResults.Add(loadResult);
                }
                results.CircularPhaseResults.Add(phaseResult);
            }

            if (input.DoReinforcedConcreteCalculation)
            {
                // Without the calculation, CircularCageResults is left as the results object sets
                // it.
                results.CircularCageResults = GetCageResults(input, envelope);
            }
            return results;
        }

        /// <summary>
        /// Gets the reinforcement available at the section's level and hands it, with the envelope
        /// limits at that level, to CircularService.
        /// </summary>
        private ICircularLoadSectionResult GetLoadSectionResult(IModule1CircularInput input, IEnvelope envelope, CircularService circularService,
            EnumBendingMode bendingMode, ICircularLoadsSection loads)
        {
            var level = loads.Level;
            var transversalZones = new List<ICircularTransversalZone>();
            // No transversal zone at this level leaves the list empty.
            if (input.CircularCage.GetTransversalZoneAt(level) is ICircularTransversalZone transversalZone)
            {
                transversalZones.Add(transversalZone);
            }
            var longitudinalBars = input.CircularCage.GetLongitudinalBarAt(level);
            var availableReinforcement = CircularDesignLinesService.GetAvailableReinforcement(longitudinalBars, transversalZones);
            // A bar counts at this level with the part of its section its anchorage lets it carry.
            var wallMaterial = input.WallMaterial;
            // AvailableSectionRatio is indexed by i, so its entries must follow the order of
            // longitudinalBars.
            for (int i = 0; i < longitudinalBars.Count; i++)
            {
                var longitudinalBar = longitudinalBars[i];
                // A bar with no length is skipped, and its ratio entry is left as
                // GetAvailableReinforcement made it.
                if (longitudinalBar.Ztop == longitudinalBar.Zbottom)
                    continue;
                // The anchorage is worked out with ULS values: the design tensile strength of the
                // concrete, fyk, and the gamma S of the ULS situation.
                var barDesign = new CircularLongitudinalBarDesign(input.CircularSection, longitudinalBar, wallMaterial.ConcreteDesignParameters.UlsFctd.Value,
                    wallMaterial.Steel.Fyk, wallMaterial.PartialFactors[input.UlsSituation].GammaS);
                // Gives one ratio per bar item of the bar, in the order of its items.
                availableReinforcement.AvailableCircularLongitudinalReinforcement.AvailableSectionRatio[i] =
                    longitudinalBar.BarItems.Select(x => barDesign.RatioAvailableSection(level, x)).ToList();
            }

            // The steel stress and crack-width limits are read only on the left side of the
            // envelope.
            return circularService.GetResults(input.UlsSituation, input.SlsSituation, bendingMode, loads.UlsTorsor, loads.SlsTorsor,
                input.WallMaterial.ConcreteDesignParameters, input.WallMaterial.PartialFactors[input.SlsSituation].AlphaE,
                input.WallMaterial.PartialFactors[input.UlsSituation].GammaS, availableReinforcement,
                envelope.GetSigmaSls(level, EnumSide.Left), envelope.GetWkMax(level, EnumSide.Left),
                true, false, true, false);
        }

        /// <summary>
        /// Minimum longitudinal section of a bored pile (Eurocode 2, 9.8.5): 0.5 % of the concrete
        /// section up to 0.5 m², 25 cm² up to 1 m², 0.25 % above.
        /// </summary>
        internal static Area GetMinimalLongitudinalSteelSection(Area concreteSection)
        {
            // Example: a diameter of 0.6 m gives π·0.36/4 ≈ 0.283 m², so 0.005·0.283 ≈ 14.1 cm². A
            // diameter of 1.2 m gives ≈ 1.131 m², so 0.0025·1.131 ≈ 28.3 cm². Both bounds are
            // continuous, since 0.005·0.5 and 0.0025·1.0 both make 25 cm².
            if (concreteSection.SquareMeters <= 0.5)
                return 0.005 * concreteSection;
            if (concreteSection.SquareMeters <= 1.0)
                return Area.FromSquareCentimeters(25);
            return 0.0025 * concreteSection;
        }

        /// <summary>
        /// At each load level: the SLS limits of the envelope and the longitudinal and transversal
        /// sections of the cage.
        /// </summary>
        private ICircularCageResults GetCageResults(IModule1CircularInput input, IEnvelope envelope)
        {
            // The section in the results is rebuilt from the diameter alone.
            var cageResults = new CircularCageResults()
            {
                OffsetLength = input.OffsetLength,
                EnvelopeResult = new CircularEnvelopeResult(),
                CircularSection = new CircularSection(input.CircularSection.Diameter),
                MinimalLongitudinalSteelSection = GetMinimalLongitudinalSteelSection(new CircularSection(input.CircularSection.Diameter).Area),
                // No minimum transversal section is required by area.
                MinimalTransversalSteelSection = Area.Zero
            };

            // The same concrete limit is used for both signs of stress.
            var concreteAllowedStress = input.WallMaterial.ConcreteDesignParameters.SlsSigmaMaxAllowed.Value;
            // The levels of all phases are merged, each kept once, and ordered from the highest
            // value in meters to the lowest.
            var levels = input.PhasesItems.SelectMany(x => x.CircularLoadsSection).Select(x => x.Level).Distinct().OrderByDescending(x => x.Meters);
            foreach (var level in levels)
            {
                // The left side of the envelope gives the positive limits and the right side gives
                // the negative ones.
                cageResults.EnvelopeResult.SectionValidityDomains.Add(new CircularSectionValidityDomain()
                {
                    Level = level,
                    ConcreteAllowedStresses = new Stresses() { Positive = concreteAllowedStress, Negative = concreteAllowedStress },
                    SteelAllowedStresses = new Stresses() { Positive = envelope.GetSigmaSls(level, EnumSide.Left), Negative = envelope.GetSigmaSls(level, EnumSide.Right) },
                    AllowedCrackOpening = new AllowedCrackOpening() { Positive = envelope.GetWkMax(level, EnumSide.Left), Negative = envelope.GetWkMax(level, EnumSide.Right) }
                });

                // The practical longitudinal section is the sum of the nominal sections of every
                // bar item of every bar found at the level; no bar gives zero.
                var longitudinalSection = Area.Zero;
                foreach (var bar in input.CircularCage.GetLongitudinalBarAt(level).SelectMany(x => x.BarItems))
                {
                    longitudinalSection += bar.BarType.NominalSection;
                }
                cageResults.PracticalSteelSections.LongitudinalDiagram.Diagram.Add(new CircularSteelSectionSet() { Level = level, Section = longitudinalSection });

                // As CircularService counts a transversal zone: NumberOfBars · 2 · bar area / spacing.
                var transversalSection = input.CircularCage.GetTransversalZoneAt(level) is ICircularTransversalZone zone
                    ? Area.FromSquareMeters(zone.NumberOfBars * 2 * zone.Ring.BarType.NominalSection.SquareMeters / zone.Spacing.Meters)
                    : Area.Zero;
                // Example: 1 bar of 1.13e-4 m² at a spacing of 0.2 m gives 1·2·1.13e-4/0.2 =
                // 1.13e-3 m². A level with no zone gives zero.
                cageResults.PracticalSteelSections.TransversalDiagram.Diagram.Add(new CircularSteelSectionSet() { Level = level, Section = transversalSection });
            }
            return cageResults;
        }
    }
}
