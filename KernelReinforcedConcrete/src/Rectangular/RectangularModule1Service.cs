/*
 * For every phase, fills empty load levels, shifts the ULS and SLS moments if asked, and builds a
 * phase result from the phase. When steel sections are to be recalculated, each load result is
 * designed with the limits of the phase's reference envelope, and its required ULS and SLS steel
 * is kept. The load sections are changed in place before the phase result is made from them.
 */
using System.Collections.Generic;
using KernelReinforcedConcrete.Shared;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;

namespace KernelReinforcedConcrete.Rectangular
{
    /// <summary>
    /// Rectangular module 1: designs every load section of every phase of one envelope and keeps,
    /// per section, the steel needed at ULS and at SLS.
    /// </summary>
    public class RectangularModule1Service
    {
        public List<IPhaseResult> Calculate(IModule1RectangularInput input)
        {
            var results = new List<IPhaseResult>();
            foreach (var phase in input.PhasesItems)
            {
                // An empty phase skips interpolation.
                if (phase.LoadsSection.Count > 0)
                {
                    // Levels left without loads take the values interpolated between their
                    // neighbours.
                    LoadsSectionsHelpers.InterpolateEmptyTorsors(phase.LoadsSection);
                }
                // Shifting follows interpolation, so the filled levels are shifted too. The
                // positive moments are paired with true and the negative ones with false.
                if (input.RecalculateShiftedDiagrams)
                {
                    // The shifted loads are the ones returned, and sent back when the diagrams are
                    // not recalculated.
                    ShiftedDiagramService.Shift(phase.LoadsSection, x => x.Level, input.OffsetLength,
                        (x => x.Uls.MPos, (x, m) => x.Uls.MPos = m, true), (x => x.Uls.MNeg, (x, m) => x.Uls.MNeg = m, false),
                        (x => x.Sls.MPos, (x, m) => x.Sls.MPos = m, true), (x => x.Sls.MNeg, (x, m) => x.Sls.MNeg = m, false));
                }

                var phaseResult = new PhaseResult(phase);
                // This must run before the loop below, which reads the load results it creates.
                phaseResult.GenerateLoadsResultsFromPhase();
                // Without recalculation, the load results stay as GenerateLoadsResultsFromPhase
                // leaves them.
                if (input.RecalculateSteelSections)
                {
                    foreach (var loadResult in phaseResult.LoadResults)
                    {
                        CalculateSteelSections(input, phase, loadResult);
                    }
                }
                results.Add(phaseResult);
            }
            return results;
        }

        private void CalculateSteelSections(IModule1RectangularInput input, IPhase phase, ILoadsSectionResults loadResult)
        {
            var level = loadResult.Loads.Level;
            // Each phase's own reference envelope gives the limits, so phases may be checked
            // against different SLS stresses and crack widths.
            var envelope = phase.RefEnvelope;
            var designParameters = new RectangularDesignParameters()
            {
                UlsSituation = input.UlsSituation,
                SlsSituation = input.SlsSituation,
                BendingMode = phase.BendingMode,
                SteelPositionModule1 = input.SteelPosition,
                LoadSection = loadResult.Loads,
                SlsSigmaLeft = envelope.GetSigmaSls(level, EnumSide.Left),
                SlsSigmaRight = envelope.GetSigmaSls(level, EnumSide.Right),
                WkMaxLeft = envelope.GetWkMax(level, EnumSide.Left),
                WkMaxRight = envelope.GetWkMax(level, EnumSide.Right)
            };

            // The design result must be stored before SetRequiredSteelSections, which reads it
            // from loadResult.
            loadResult.Results = RectangularDesignLinesService.Design(input.WallMaterial, input.RectangularSection, designParameters);
            RectangularDesignLinesService.SetRequiredSteelSections(loadResult);
        }
    }
}
