/*
 * Runs the kernel calculations for the current project and writes their results back onto it. A
 * single static kernel caller, built once over a fixed port list, serves all the calculations.
 * Each calculation wraps its input in a service object, passes it with a numeric selector, and
 * then reads the service's Output. It returns false on null output or on an exception. Calculate
 * runs either the circular preliminary-design pair or module 1 for the selected envelope.
 * CalculateModule2 runs module 1 for each changed envelope and then module 2 for the cage. Change
 * flags are cleared on success or when a step is skipped, and stay set after a failure.
 */
using CommonServiceLocator;
using ScageBusinessLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using SydeNo.Logging;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Phasage;
using Providers.Validation.ModelValidation.Cage;
using Providers.Validation.ModelValidation.CircularCage;
using ScageBusinessLibrary.Loads;
using Providers.Validation.ModelValidation;
using SydeNo.InterProcessCommunication.UserInterface;
using System.Threading.Tasks;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Wall;
using System.Diagnostics;
using UnitsNet;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.KernelInputs;
using Providers.Validation.ModelValidation.CircularPreliminaryDesign;

namespace Providers.Calculation
{
    public partial class ScageCalculationProvider : IScageCalculationProvider
    {
        /// <summary>
        /// String name of the kernel process to call
        /// </summary>
        private static string ProcessName
        {
            get
            {
                // The licence provider is resolved on each read. An evaluation licence selects the
                // evaluation executable, and any other value selects the regular one.
                return ServiceLocator.Current.GetInstance<SydeNo.Licence.ILicenceProvider>().IsEvaluation == true ? "KernelScage_eval.exe" : "KernelScage.exe";
            }
        }

        /// <summary>
        /// This caller is shared by every instance and every calculation method, and it is assigned
        /// only in the static constructor.
        /// </summary>
        private static IKernelCaller _kernelCaller;

        /// <summary>
        /// This runs once, before the class is first used, so the service locator must already be
        /// configured. The executable name is fixed at that moment, and a later licence change does
        /// not switch it.
        /// </summary>
        static ScageCalculationProvider()
        {
            List<int> ports = new List<int>()
            {
                15000,
                15001,
                15002,
                15003,
                15004,
                15005,
                15006
            };
            _kernelCaller = new KernelCaller(ProcessName, ports);
        }

        public async Task CalculateModule2(bool reload, IScageFile context, bool showModule2)
        {
            var currentProject = context?.ProjectCaseManager?.CurrentCase?.ScageProject;

            // The three validators run on the calling thread before any background work. Their
            // IsValid results decide below which modules may run.
            ValidatableWallMaterial valWall = new ValidatableWallMaterial(currentProject.WallMaterial);
            valWall.Validate();

            ValidatableRectangularCage valCage = new ValidatableRectangularCage(currentProject.Cage, currentProject, context.ProjectInfos);
            valCage.Validate();

            ValidatablePhasage valPhasage = new ValidatablePhasage(currentProject.Phasage, currentProject.CalculationParameters, false);
            valPhasage.Validate();

            // Module 2 needs all three validations to pass. Module 1 needs only the wall material
            // and the phasage, so envelopes can still be recalculated while the cage is invalid.
            bool isCageValidated = valWall.IsValid && valCage.IsValid && valPhasage.IsValid;
            bool isModule1Validated = valPhasage.IsValid && valWall.IsValid;

            ServiceLocator.Current.GetInstance<ILoggerService>().Info("Start Calculation module 2");

            await Task.Run(() =>
            {
                // A reload re-reads the loads results before any module runs, so module 1 works
                // from the fresh data.
                if (reload == true)
                {
                    ReloadInitialData(currentProject);
                }

                bool recalculateModule2 = false;

                // recalculateModule2 is set by any envelope that has changed loads or changed
                // shifted curves once module 1 inputs are valid. It is set before module 1 runs,
                // so a failed module 1 run still counts.
                foreach (var envelope in currentProject.Phasage.Envelopes)
                {
                    if ((envelope.HasChanged || envelope.HasChangedShiftedCurves) && isModule1Validated)
                    {
                        recalculateModule2 = true;
                    }

                    // Module 1 runs only when HasChanged is set. A change only in the shifted
                    // curves marks module 2 for recalculation but does not rerun module 1 here.
                    if (envelope.HasChanged && isModule1Validated)
                    {
                        if (CalculateModule1(envelope, context.ProjectInfos, currentProject, reload))
                        {
                            // Both flags are cleared only on success, so an envelope whose module
                            // 1 run failed is retried on the next call.
                            envelope.HasChanged = false;
                            envelope.HasChangedShiftedCurves = false;
                        }
                    }
                    else
                    {
                        // When module 1 is skipped, because nothing changed or the wall or phasage
                        // is invalid, the flags are cleared anyway. Pending changes are therefore
                        // dropped, not retried.
                        envelope.HasChanged = false;
                        envelope.HasChangedShiftedCurves = false;
                    }
                }

                // Example: with a valid cage, showModule2 true and one envelope whose shifted
                // curves changed, module 2 runs. With showModule2 false, the cage flag is cleared
                // and module 2 does not run.
                if (isCageValidated && showModule2 == true && (recalculateModule2 || currentProject.Cage.HasChanged))
                {
                    // This resolves to the private synchronous overload that takes only the
                    // project, not to this async method.
                    if (CalculateModule2(currentProject))
                    {
                        currentProject.Cage.HasChanged = false;
                    }
                }
                else
                {
                    currentProject.Cage.HasChanged = false;
                }
            });
        }

        public async Task Calculate(bool reload, IScageFile context)
        {
            var currentProject = context?.ProjectCaseManager?.CurrentCase?.ScageProject;

            ValidatableWallMaterial valWall = new ValidatableWallMaterial(currentProject.WallMaterial);

            // Invalid wall material stops every path, including the circular preliminary-design
            // branch.
            if (!valWall.Validate())
                return;

            // Circular preliminary design skips phasage validation and module 1 entirely and uses
            // its own change flags.
            if (currentProject.CalculationParameters.SectionType == WallSectionType.Circular &&
               currentProject.CalculationParameters.ProjectType == ProjectType.PreliminaryDesign)
            {
                // The two background tasks are awaited in sequence, so the interaction diagram
                // starts only after the preliminary design finishes. Each flag is cleared only
                // when its own calculation succeeds.
                await Task.Run(() =>
                {
                    if (currentProject.CircularPreliminaryDesign.PilePreliminaryDesignHasChanged)
                    {
                        if (CalculateCircularPreliminaryDesign(context.ProjectInfos, currentProject))
                        {
                            currentProject.CircularPreliminaryDesign.PilePreliminaryDesignHasChanged = false;
                        }
                    }
                });
                await Task.Run(() =>
                {
                    if (currentProject.CircularPreliminaryDesign.CircularPreliminaryDesignInteractionDiagramHasChanged)
                    {
                        if (CalculateCircularInteractionDiagram(context.ProjectInfos, currentProject))
                        {
                            currentProject.CircularPreliminaryDesign.CircularPreliminaryDesignInteractionDiagramHasChanged = false;
                        }
                    }
                });
                // In this mode nothing further runs; module 1 is never reached.
                return;
            }

            ValidatablePhasage valPhasage = new ValidatablePhasage(currentProject.Phasage, currentProject.CalculationParameters, false);

            // A missing selected envelope or an invalid phasage ends the call without logging and
            // without any calculation.
            if (currentProject.Phasage.SelectedEnvelope == null || !valPhasage.Validate())
                return;

            ServiceLocator.Current.GetInstance<ILoggerService>().Info("Start Calculation");

            await Task.Run(() =>
                 {
                     if (reload == true)
                     {
                         ReloadInitialData(currentProject);
                     }

                     // Only the selected envelope is computed here. Unlike CalculateModule2, it
                     // runs whatever the envelope's HasChanged flag says, and its flags are
                     // cleared only on success.
                     if (CalculateModule1(currentProject.Phasage.SelectedEnvelope, context.ProjectInfos, currentProject, reload) && currentProject.Phasage.SelectedEnvelope != null)
                     {
                         currentProject.Phasage.SelectedEnvelope.HasChanged = false;
                         currentProject.Phasage.SelectedEnvelope.HasChangedShiftedCurves = false;
                     }
                 });
        }

        /// <summary>
        /// Call Module1
        /// </summary>
        private bool CalculateModule1(IEnvelope envelope, IProjectInfos projectInfos, IScageProject project, bool recalculateCurves)
        {
            // Any section type other than Rectangular takes the circular path.
            if (project.CalculationParameters.SectionType == WallSectionType.Rectangular)
            {
                return CalculateModule1Rectangular(envelope, project, recalculateCurves);
            }
            else
            {
                return CalculateModule1Circular(envelope, projectInfos, project, recalculateCurves);
            }

        }

        private bool CalculateCircularPreliminaryDesign(IProjectInfos projectInfos, IScageProject project)
        {
            var logger = ServiceLocator.Current.GetInstance<ILoggerService>();
            var stopWatch = Stopwatch.StartNew();
            logger.Info("Start circular preliminary design calculation");
            try
            {
                // A validation failure logs every error and returns false, so
                // PilePreliminaryDesignHasChanged stays set for the next call.
                ValidatableCircularPreliminaryDesign validatableInput = new ValidatableCircularPreliminaryDesign(project.CircularPreliminaryDesign,
                    projectInfos, project.WallMaterial, project.CalculationParameters.CircularSectionGeometry);

                if (!validatableInput.Validate())
                {
                    logger.Error("Circular preliminary design is not valid");
                    logger.Error(validatableInput.AllErrorsInOne);
                    return false;
                }

                var calculationService = new CircularPreliminaryDesignCalculationService(new Module1CircularPreliminaryDesignInput
                {
                    WallMaterial = project.WallMaterial,
                    ResearchParameters = project.CircularPreliminaryDesign.CircularPreliminaryDesignResearchParameters,
                    CircularTorsorItems = project.CircularPreliminaryDesign.CircularTorsorPreliminaryDesignItems
                });

                _kernelCaller.StartCalculation(5, calculationService);

                // Results are replaced only when Output is not null. Otherwise the previous
                // results stay on the project and false is returned.
                if (calculationService.Output != null)
                {
                    project.CircularPreliminaryDesign.PilePreliminaryDesignResults = calculationService.Output;
                }
                else
                {
                    logger.Error("Circular preliminary design error in results");
                    return false;
                }

                logger.Info($"End circular preliminary design calculation time {stopWatch.ElapsedMilliseconds} ms");
                return true;
            }
            catch (System.Exception e)
            {
                // Any exception, including one thrown from the kernel call, is logged with its
                // stack trace and reported as false, so the caller keeps the change flag set.
                logger.Info("End circular preliminary design calculation could not be done " + e.StackTrace);
                return false;
            }
        }

        private bool CalculateCircularInteractionDiagram(IProjectInfos projectInfos, IScageProject project)
        {
            var logger = ServiceLocator.Current.GetInstance<ILoggerService>();
            var stopWatch = Stopwatch.StartNew();
            logger.Info("Start circular preliminary interaction diagram calculation");
            try
            {
                ValidatableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters validatableInput
                    = new ValidatableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters(
                        project.CircularPreliminaryDesign.InteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters,
                    projectInfos, project.WallMaterial);

                // As with the preliminary design, invalid parameters log all errors and leave the
                // diagram's change flag set.
                if (!validatableInput.Validate())
                {
                    logger.Error("Circular preliminary interaction diagram is not valid");
                    logger.Error(validatableInput.AllErrorsInOne);
                    return false;
                }

                var calculationService = new CircularInteractionDiagramCalculationService(new Module1CircularInteractionDiagramInput
                {
                    WallMaterial = project.WallMaterial,
                    ResearchParameters = project.CircularPreliminaryDesign.InteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters
                });

                _kernelCaller.StartCalculation(6, calculationService);

                // A null Output keeps the previous diagram results and returns false.
                if (calculationService.Output != null)
                {
                    project.CircularPreliminaryDesign.InteractionDiagramGeneratorPreliminaryDesignResults = calculationService.Output;
                }
                else
                {
                    logger.Error("Circular preliminary interaction diagram error in results");
                    return false;
                }

                logger.Info($"End circular preliminary interaction diagram calculation time {stopWatch.ElapsedMilliseconds} ms");
                return true;
            }
            catch (System.Exception e)
            {
                logger.Info("End circular preliminary design calculation could not be done " + e.StackTrace);
                return false;
            }
        }


        private void ReloadInitialData(IScageProject currentProject)
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("ReloadResults");
            string error;
            // The error text from LoadsResults is not inspected, and "Results loaded" is logged in
            // either case.
            LoadsResultsService.LoadsResults(currentProject, out error);

            ServiceLocator.Current.GetInstance<ILoggerService>().Info("Results loaded");
        }



        private bool CalculateModule2(IScageProject project)
        {
            var logger = ServiceLocator.Current.GetInstance<ILoggerService>();
            var stopWatch = Stopwatch.StartNew();
            logger.Info("Start module 2 calculation");
            try
            {
                // The section geometry goes in unchanged here. When the work width is not Cage,
                // the width is applied to the loads below instead.
                var input = new Module2RectangularInput
                {
                    RectangularSection = project.CalculationParameters.RectangularSectionGeometry,
                    WallMaterial = project.WallMaterial,
                    MaxCalculationStep = project.Phasage.PhasageParameters.MaxCalculationStep,
                    OffsetLength = project.Phasage.PhasageParameters.Offset,
                    SteelPosition = new SteelPositions()
                    {
                        Dbottom = project.Phasage.PhasageParameters.Dbottom,
                        Dtop = project.Phasage.PhasageParameters.Dtop
                    },
                    Cage = project.Cage,
                };

                // Only phases linked to an envelope are sent. The filtered list is kept because
                // results are mapped back to it by position.
                var phases = project.Phasage.Phases.Where(x => x.RefEnvelope != null).ToList();

                foreach (var phase in phases)
                {
                    // With the Cage work width, phases are sent as they are. Otherwise each phase
                    // is rebuilt from the Copy() of its sections, with the ULS and SLS loads
                    // multiplied by the section width in metres. Example: a width of 2.5 m scales
                    // every load by 2.5. This pairs with module 1, which uses a 1 m wide section
                    // in this mode.
                    if (project.WorkWidth == EnumWorkWidth.Cage)
                    {
                        input.PhasesItems.Add(phase);
                    }
                    else
                    {
                        var p = new Phase
                        {
                            RefEnvelope = phase.RefEnvelope,
                            BendingMode = phase.BendingMode,
                            LoadsSection = new List<ILoadsSection>()
                        };

                        p.LoadsSection = phase.LoadsSection.Select(x =>
                        {
                            var s = x.Copy();
                            s.Uls.Multiply(project.CalculationParameters.RectangularSectionGeometry.Width.Meters);
                            s.Sls.Multiply(project.CalculationParameters.RectangularSectionGeometry.Width.Meters);
                            return s;
                        })
                             .ToList();
                        input.PhasesItems.Add(p);
                    }
                }

                // Every envelope's Module2Results is reset before the kernel call, so a failed run
                // leaves each envelope with an empty list. Each envelope's number, ULS and SLS
                // situations and SLS stress zones are sent.
                foreach (var envelope in project.Phasage.Envelopes)
                {
                    envelope.Module2Results = new List<IPhaseResult>();
                    input.SigmaSlsZones.Add(new Tuple<int,
                        EnumUlsSituation,
                        EnumSlsSituation,
                        List<ISigmaSlsZone>>(envelope.Number, envelope.UlsSituation,
                        envelope.SlsSituation, envelope.SigmaSlsZones));
                }

                var calculationService = new Module2CalculationService(input);
                _kernelCaller.StartCalculation(2, calculationService);

                var results = calculationService.Output;
                if (results != null)
                {
                    // PhaseResults[i] belongs to phases[i] and is appended to that phase's
                    // envelope. Example: with 3 phases and 2 results, the third phase logs an
                    // error and the method still returns true.
                    for (int i = 0; i < phases.Count; i++)
                    {
                        var phase = phases[i];
                        if (i < results.PhaseResults.Count)
                        {
                            phase.RefEnvelope.Module2Results.Add(results.PhaseResults[i]);
                            results.PhaseResults[i].Phase = phase;
                        }
                        else
                        {
                            logger.Error("Module 2 calculation results number problem");
                        }
                    }

                    // The offset length returned by the kernel is written back onto the cage
                    // properties.
                    project.Cage.CageProperties.Offset = results.OffsetLength;

                    project.Cage.CageResults = results;
                }
                else
                {
                    // A null Output returns false without the end log, so the cage's HasChanged
                    // flag stays set.
                    return false;
                }

                logger.Info($"End module 2 calculation time {stopWatch.ElapsedMilliseconds} ms");

                return true;
            }
            catch (System.Exception e)
            {
                // The message, the inner exception and the stack trace are logged at error level,
                // and false keeps the cage flag set.
                logger.Error("End module 2 calculation could not be done");
                logger.Error(e.Message);
                if (e.InnerException != null)
                    logger.Error(e.InnerException.ToString());
                logger.Error(e.StackTrace);
                return false;
            }
        }

        private bool CalculateModule1Circular(IEnvelope envelope, IProjectInfos projectInfos, IScageProject project, bool recalculateCurves)
        {
            var logger = ServiceLocator.Current.GetInstance<ILoggerService>();
            var stopWatch = Stopwatch.StartNew();
            logger.Info("Start module 1 calculation circular");
            try
            {
                if (envelope != null)
                {
                    // An envelope with no phases counts as success, so the caller clears its flags
                    // without a kernel call.
                    var phases = project.Phasage.GetPhasesForEnvelope(envelope).ToList();
                    if (phases == null || phases.Count == 0)
                    {
                        return true;
                    }

                    ValidatableEnvelope envelopeValidation = new ValidatableEnvelope(envelope, true);
                    envelopeValidation.Validate();

                    ValidatableCircularCage circular = new ValidatableCircularCage(project.CircularCage, project, projectInfos);

                    // An invalid circular cage does not stop the run. It only switches off the
                    // reinforced-concrete part of the calculation.
                    var reinforcedConcrete = circular.Validate();

                    if (phases.Count > 0 && phases.Count > 0)
                    {
                        var phasesToSend = phases;
                        // Without curve recalculation, each phase is rebuilt from its bending
                        // mode, front side and the loads of its previous circular results. Each
                        // phase must therefore already hold a CircularPhaseResult; otherwise the
                        // exception is caught and false is returned.
                        if (!recalculateCurves)
                        {
                            phasesToSend = new List<IPhase>();
                            phases.ForEach(x =>
                            {
                                var result = new Phase();
                                result.BendingMode = x.BendingMode;
                                result.FrontSide = x.FrontSide;
                                result.CircularLoadsSection = x.CircularPhaseResult.LoadResults.Select(y => y.Loads).ToList();
                                phasesToSend.Add(result);
                            });
                        }

                        // The circular section geometry is sent as stored. There is no per-metre
                        // width substitution here, unlike the rectangular path.
                        var circularSection = project.CalculationParameters.CircularSectionGeometry;

                        var service = new Module1CircularCalculationService(new Module1CircularInput
                        {
                            UlsSituation = envelope.UlsSituation,
                            SlsSituation = envelope.SlsSituation,
                            OffsetLength = project.Phasage.PhasageParameters.Offset,
                            MaxCalculationStep = project.Phasage.PhasageParameters.MaxCalculationStep,
                            RecalculateShiftedDiagrams = recalculateCurves,
                            DoReinforcedConcreteCalculation = reinforcedConcrete,
                            WallMaterial = project.WallMaterial,
                            CircularSection = circularSection,
                            PhasesItems = phasesToSend,
                            SigmaSlsZones = envelope.SigmaSlsZones,
                            CircularCage = project.CircularCage
                        });

                        _kernelCaller.StartCalculation(4, service);
                        var results = service.Output;
                        if (results != null)
                        {
                            envelope.CircularResults = results.CircularCageResults;
                            // Results are assigned by position, and nothing checks the count
                            // against phases.Count. A shorter result list throws, and the handler
                            // turns that into false after the envelope's CircularResults have
                            // already been set.
                            for (int i = 0; i < phases.Count; i++)
                            {
                                phases[i].CircularPhaseResult = results.CircularPhaseResults[i];
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    logger.Info($"End module 1 calculation circular time {stopWatch.ElapsedMilliseconds} ms");
                }
                return true;
            }
            catch (System.Exception e)
            {
                // The exception is logged at info level with its stack trace only, and false
                // leaves the envelope's change flags set.
                logger.Info("End module 1 calculation circular could not be done " + e.StackTrace);
                return false;
            }
        }

        private bool CalculateModule1Rectangular(IEnvelope envelope, IScageProject project, bool recalculateCurves)
        {
            var logger = ServiceLocator.Current.GetInstance<ILoggerService>();
            var stopWatch = Stopwatch.StartNew();
            logger.Info("Start module 1 calculation rectangular");
            try
            {
                if (envelope != null)
                {
                    var phases = project.Phasage.GetPhasesForEnvelope(envelope).ToList();
                    // An envelope with no phases counts as success, so the caller clears its
                    // flags.
                    if (phases == null || phases.Count == 0)
                    {
                        return true;
                    }

                    ValidatableEnvelope envelopeValidation = new ValidatableEnvelope(envelope, true);
                    // The envelope's validation result decides whether the kernel recalculates the
                    // steel sections.
                    var recalculateSteelSections = envelopeValidation.Validate();

                    if (phases.Count > 0)
                    {
                        var phasesToSend = phases;
                        // Without curve recalculation, the loads come from each phase's previous
                        // PhaseResult, cast to the module 1 result type. A missing result or a
                        // failed cast throws, and the handler returns false.
                        if (!recalculateCurves)
                        {
                            phasesToSend = new List<IPhase>();
                            phases.ForEach(x =>
                            {
                                var resultPhase = new Phase();
                                resultPhase.BendingMode = x.BendingMode;
                                resultPhase.FrontSide = x.FrontSide;
                                resultPhase.LoadsSection = x.PhaseResult.LoadResults.Select(y => ((ILoadsSectionResultsModule1)y).Loads).ToList();
                                phasesToSend.Add(resultPhase);
                            });
                        }

                        var rectangularSection = project.CalculationParameters.RectangularSectionGeometry;

                        // Outside the Cage work width, module 1 runs on a 1 m wide section with
                        // the real thickness, so its results are per metre of wall.
                        if (project.WorkWidth != EnumWorkWidth.Cage)
                        {
                            rectangularSection = new RectangularSectionGeometry()
                            {
                                Width = Length.FromMeters(1),
                                Thickness = project.CalculationParameters.RectangularSectionGeometry.Thickness
                            };
                        }

                        var service = new Module1CalculationService(new Module1RectangularInput
                        {
                            PhasesItems = phasesToSend,
                            RecalculateShiftedDiagrams = recalculateCurves,
                            RecalculateSteelSections = recalculateSteelSections,
                            MaxCalculationStep = project.Phasage.PhasageParameters.MaxCalculationStep,
                            UlsSituation = envelope.UlsSituation,
                            SlsSituation = envelope.SlsSituation,
                            OffsetLength = project.Phasage.PhasageParameters.Offset,
                            WallMaterial = project.WallMaterial,
                            RectangularSection = rectangularSection,
                            SigmaSlsZones = envelope.SigmaSlsZones,
                            SteelPosition = new SteelPositions()
                            {
                                Dbottom = project.Phasage.PhasageParameters.Dbottom,
                                Dtop = project.Phasage.PhasageParameters.Dtop
                            }
                        });

                        _kernelCaller.StartCalculation(1, service);
                        var results = service.Output;
                        if (results != null)
                        {
                            // Results are matched by position. Phases beyond the returned count
                            // keep their previous PhaseResult, and no error is logged for them.
                            for (int i = 0; i < phases.Count; i++)
                            {
                                if (results.Count > i)
                                {
                                    phases[i].PhaseResult = results[i];
                                    results[i].Phase = phases[i];
                                }
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    logger.Info($"End module 1 calculation rectangular time {stopWatch.ElapsedMilliseconds} ms");
                }
                return true;
            }
            catch (System.Exception e)
            {
                // Any exception is logged with its stack trace and reported as false, so the
                // caller keeps the envelope flags set.
                logger.Info("End module 1 calculation rectangular could not be done " + e.StackTrace);
                return false;
            }
        }
    }
}
