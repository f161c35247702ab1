/*
 * Builds the chart data for an envelope: per-phase lines or an envelope summary, plus envelope
 * graphs when the model validates. The non-generic base also turns a list of (length, area) tuples
 * into a chart line and updates the caller's running z bounds. Subclasses choose the load-section
 * type and supply every series through the abstract hooks. GetGraphResults calls these hooks in a
 * fixed order, and it logs the elapsed time and any failure through the logger from
 * ServiceLocator.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Media;
using CommonServiceLocator;
using OxyPlot;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using DalveNo.DiagramManager;
using SydeNo.Localisation;
using SydeNo.Logging;
using Providers.DataFormater;
using SydeNo.GraphWithTable.ViewModel;
using ViewModels.ViewModel.Charts;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using Providers.Validation.ModelValidation;
using LoadsSections = System.Tuple<UnitsNet.Length, UnitsNet.Area>;

namespace ViewModels.Shared
{
    public abstract class GraphGenerationService: IGraphGenerationService
    {
        public abstract EnvelopeGraphResult GetGraphResults(List<EnumGraph> graphAsked, bool showPhases, bool showPhasesGraph);



        /// <summary>
        /// Each tuple becomes one point: y is the length in metre format and x is the area in cm²
        /// format, both in the project unit system. The ref bounds are updated with every y, so a
        /// caller can run several diagrams against the same zMin/zMax.
        /// </summary>
        public static ISeries GetSeriesFromList(IProjectInfos projectInfos,List<LoadsSections> diagram,bool invert,ref double zMin, ref double zMax)
        {
            ISeries s = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                Color = Colors.Green,
                Graphlegend = LocalizationProvider.Get("AsAvailable") ?? "",
                ShowInLegend = true,
            };
            // Mirrors the series across the vertical axis: an area that formats to 12.5 is plotted
            // at x = -12.5 when invert is true.
            var invertSign = invert ? -1 : 1;
            foreach (LoadsSections loadsSection in diagram) 
            {
                double y = DataFormater.Formater(loadsSection.Item1, EnumDataFormat.MeterLength).GetDouble(projectInfos.UnitSystem);
                zMin=Common.Utils.NoNaNMin(zMin,y);
                zMax=Common.Utils.NoNaNMax(zMax,y);
                s.DataPointValues.Add(new DataPoint(invertSign * DataFormater.Formater(loadsSection.Item2, EnumDataFormat.SquareCentimeterArea).GetDouble(projectInfos.UnitSystem), y));
            }

            return s; 
        }

    }

    public abstract class GraphGenerationService<TLoadSection> : GraphGenerationService where TLoadSection : IDiagramEntry
    {
        /// <summary>
        /// These four fields are set only by the constructor, and the hooks read them.
        /// </summary>
        protected IScageProject _project;
        protected IProjectInfos _projectInfos;
        protected EnumSlsUls _typeElsElu;
        protected IEnvelope _envelope;

        public GraphGenerationService(IScageProject project, IProjectInfos projectInfos, IEnvelope envelope, EnumSlsUls typeElsElu)
        {
            _project = project;
            _projectInfos = projectInfos;
            _typeElsElu = typeElsElu;
            _envelope = envelope;
        }

        protected abstract void AddGraphsForPhases(EnvelopeGraphResult results);
        public abstract void AddEnvelopeGraphs(EnvelopeGraphResult results);
        protected abstract IList<TLoadSection> GetLoads(IPhase phase);
        protected abstract void AddLoadSectionsInitialSeriesGraph(Color color, EnvelopeGraphResult envelopeGraphResult, IList<TLoadSection> loads);
        protected abstract void AddGraphEnvelope(List<EnumGraph> graphAsked, EnvelopeGraphResult envelopeGraphResult, bool modelValid);
        protected abstract void AddEnvelopesSeriesGraph(IPhase phase, int phaseIndex, Color color, EnvelopeGraphResult envelopeGraphResult, bool modelValid);

        /// <summary>
        /// Returns null when there is no envelope, or when any exception escapes (after logging
        /// it). With no phases it returns an empty result without validating.
        /// </summary>
        public override EnvelopeGraphResult GetGraphResults(List<EnumGraph> graphAsked, bool showPhases, bool showPhasesGraph)
        {
            try
            {
                if (_envelope == null)
                {
                    return null;
                }
                var sw = Stopwatch.StartNew();
                var phases = _project.Phasage.GetPhasesForEnvelope(_envelope);
                var results = new EnvelopeGraphResult();
                var validatableEnvelope = new ValidatableEnvelope(_envelope, true);
                var validatablePhasage = new ValidatablePhasage(_project.Phasage, _project.CalculationParameters, true);

                if (phases.Count > 0)
                {
                    // Validity is computed once and passed to every hook, so all phases are drawn
                    // against the same validation state.
                    var isValid = validatableEnvelope.Validate() && validatablePhasage.Validate();
                        if (showPhasesGraph)
                        {
                            var colorEnumerator = new LineColorEnumerator();
                            foreach (var phase in phases)
                        {
                            AddGraphsForPhases(results);
                        }

                            // The phases run in parallel, so overrides of AddEnvelopesSeriesGraph
                            // and AddLoadSectionsInitialSeriesGraph are called from several
                            // threads and all write into the same results object. The colour comes
                            // from the phase's list index, so it does not depend on which thread
                            // runs first.
                            Parallel.ForEach(phases, (phase) =>
                            {
                                var phaseIndex = phases.IndexOf(phase);
                                AddGraphLines(phase, phaseIndex, colorEnumerator.GetColorForIndex(phaseIndex), isValid, results, showPhases);
                            });
                    }
                    else
                    {
                        AddGraphEnvelope(graphAsked, results, isValid);
                    }
                    // Envelope graphs are added only for a valid model, and this happens after the
                    // per-phase or envelope series are added.
                    if (isValid)
                    {
                        AddEnvelopeGraphs(results);
                    }
                }

                ServiceLocator.Current.GetInstance<ILoggerService>().Info($"Total time taken: {sw.ElapsedMilliseconds} ms - Render graph");

                return results;
            }
            catch (Exception ex)
            {
                ServiceLocator.Current.GetInstance<ILoggerService>().Error(ex.Message + ": " + ex.StackTrace);
                return null;
            }

        }

        /// <summary>
        /// Catches and logs its own exceptions. A failing phase therefore does not end the parallel
        /// loop, and the other phases still add their lines.
        /// </summary>
        private void AddGraphLines(IPhase phase, int phaseIndex, Color color, bool modelValid, EnvelopeGraphResult envelopeGraphResult, bool showPhases)
        {
            try
            {
                AddEnvelopesSeriesGraph(phase, phaseIndex, color, envelopeGraphResult, modelValid);
                // The initial load-section series needs both the caller's showPhases flag and the
                // project's ShowInitialMoment option.
                if (showPhases && _project.Phasage.PhasageParameters.ShowInitialMoment)
                {
                    AddLoadSectionsInitialSeriesGraph(color, envelopeGraphResult, GetLoads(phase));
                }
            }

            catch (Exception ex)
            {
                ServiceLocator.Current.GetInstance<ILoggerService>().Error(ex.Message + ": " + ex.StackTrace);
            }
        }
    }
}
