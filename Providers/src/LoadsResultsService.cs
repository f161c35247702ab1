/*
 * Fills the phases of a project with internal force sections read from each of its phase sources,
 * then makes the diagrams of all phases uniform. LoadsResults gets one provider per source from
 * PhasageInfosProvider and computes the source's multiplicator. It then asks the provider for
 * rectangular or circular sections, depending on the project's section type. Messages from all
 * sources and phases gather in one error string. SetUniformPhases runs only when that string stays
 * empty, and it replaces the phases' sections a second time.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using Providers.UniformPhaseService;
using UnitsNet;
using System;
using System.Collections.Generic;
using System.Linq;
using SydeNo.Localisation;

namespace Providers
{
    public static class LoadsResultsService
    {
        public static void LoadsResults(IScageProject project, out string error)
        {
            error = "";
            // GetProviders returns one entry per phase source. An entry is null when no provider
            // fits the source or building the provider threw, which is why each entry is tested
            // below.
            List<IPhasagesInfosProvider> providers = PhasageInfosProvider.GetProviders(project.Phasage.PhaseSources);
            if (providers == null || providers.Count == 0)
            {
                return;
            }
            foreach (IPhasagesInfosProvider provider in providers)
            {
                if (provider?.PhaseSource != null)
                {
                    bool cageWidthIsNotEntered;
                    // One multiplicator is computed per source, and every phase of that source is
                    // requested with it.
                    Length multiplicator = project.GetMultiplicator(provider.PhaseSource, out cageWidthIsNotEntered);
                    // A missing cage width or pile spacing makes the multiplicator zero (the model's unset
                    // value, UnitsNet refusing NaN), so every phase of that source is skipped and left unchanged.
                    if (cageWidthIsNotEntered && multiplicator.Meters == 0)
                    {
                        // This message is appended without a newline, unlike the provider messages
                        // below.
                        if (project.CalculationParameters.SectionType == WallSectionType.Rectangular)
                        {
                            error += LocalizationProvider.Get("CheckCageWidth");
                        }
                        else
                        {
                            error += LocalizationProvider.Get("CheckPileSpacing");
                        }

                        continue;
                    }

                    foreach (ScageBusinessLibrary.Phasage.IPhase phase in provider.PhaseSource.PhasesRef)
                    {
                        // LoadsSection is cleared first, so a phase whose provider returns no
                        // rectangular sections ends with an empty list instead of keeping results
                        // from an earlier run.
                        phase.LoadsSection.Clear();
                        if (provider != null)
                        {
                            string errorMessage;
                            if (project.CalculationParameters.SectionType == WallSectionType.Rectangular)
                            {
                                List<ILoadsSection> phaseLoadSections = provider.GetResults(phase, multiplicator, out errorMessage).ToList();
                                // A newline goes in only between two non-empty messages. So "" +
                                // "A" gives "A", then adding "B" gives "A", a newline, then "B",
                                // with no leading or blank lines.
                                if (!string.IsNullOrEmpty(error) && !string.IsNullOrEmpty(errorMessage))
                                {
                                    error += Environment.NewLine;
                                }

                                error += errorMessage;
                                if (phaseLoadSections.Count > 0)
                                {
                                    // Sections are stored with Z decreasing from first to last. Z
                                    // values -10, -5, 0 are reversed to 0, -5, -10, while 0, -5,
                                    // -10 stay as they are. Only the first and last entries are
                                    // compared.
                                    if (phaseLoadSections[0].GetZ() < phaseLoadSections[phaseLoadSections.Count - 1].GetZ())
                                    {
                                        phaseLoadSections.Reverse();
                                    }

                                    phase.LoadsSection = phaseLoadSections;
                                    // This runs only after new sections are stored, with false
                                    // here and true in the circular branch.
                                    phase.FillAvailableBendingModes(false);
                                }
                            }
                            else
                            {
                                // The circular request also passes the phasage's
                                // MaxCalculationStep, which the rectangular request does not.
                                List<ICircularLoadsSection> phaseLoadSections = provider.GetCircularResults(phase, multiplicator, project.Phasage.PhasageParameters.MaxCalculationStep, out errorMessage).ToList();
                                if (!string.IsNullOrEmpty(error) && !string.IsNullOrEmpty(errorMessage))
                                {
                                    error += Environment.NewLine;
                                }

                                error += errorMessage;
                                if (phaseLoadSections.Count > 0)
                                {
                                    if (phaseLoadSections[0].GetZ() < phaseLoadSections[phaseLoadSections.Count - 1].GetZ())
                                    {
                                        phaseLoadSections.Reverse();
                                    }

                                    phase.CircularLoadsSection = phaseLoadSections;
                                    phase.FillAvailableBendingModes(true);
                                }
                            }
                        }
                    }
                }
            }

            // The uniform step runs only when no source or phase reported a message. Its out
            // parameter then replaces error, so the caller receives only that step's message.
            if (string.IsNullOrEmpty(error))
            {
                SetUniformPhases(project, out error);
            }
        }
        /// <summary>
        /// Reworks the sections of all phases together. It gathers each phase's list in phase order
        /// and passes the lists, with MaxCalculationStep, to the uniform service for the current
        /// section type. The i-th returned list then replaces the i-th phase's sections, so the
        /// result must hold an entry for each phase in the same order. An empty result leaves every
        /// phase unchanged.
        /// </summary>
        private static void SetUniformPhases(IScageProject project, out string error)
        {
            if (project.CalculationParameters.SectionType == WallSectionType.Circular)
            {
                List<IList<ICircularLoadsSection>> diagramsList = new CircularUniformPhaseService().GetUniformDiagrams(project.Phasage.Phases.Select(x => x.CircularLoadsSection).ToList(), project.Phasage.PhasageParameters.MaxCalculationStep, out error);
                if (diagramsList.Count == 0)
                {
                    return;
                }

                for (int index = 0; index < project.Phasage.Phases.Count; index++)
                {
                    // ToList gives each phase its own List built from the returned diagram.
                    project.Phasage.Phases[index].CircularLoadsSection = diagramsList[index].ToList();
                }
            }
            else
            {
                List<IList<ILoadsSection>> diagramsList = new RectangularUniformPhaseService().GetUniformDiagrams(project.Phasage.Phases.Select(x => x.LoadsSection).ToList(), project.Phasage.PhasageParameters.MaxCalculationStep, out error);
                if (diagramsList.Count == 0)
                {
                    return;
                }

                for (int index = 0; index < project.Phasage.Phases.Count; index++)
                {
                    project.Phasage.Phases[index].LoadsSection = diagramsList[index].ToList();
                }

            }
        }
    }
}
