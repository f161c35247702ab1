/*
 * Builds the two ultimate-limit-state check charts for a cage from the selected envelope of the
 * project's phasage: allowable bending moment against elevation z, and allowable shear against z.
 * ReloadResults checks the licence and the input, clears both charts and calls UpdateGraphs.
 * UpdateGraphs resets the axis extents, lets GeneratePhaseGraphs fill the series and widen those
 * extents, and then applies them and renders. GeneratePhaseGraphs first adds dashed black
 * resistance curves from the cage's section validity domain and then one coloured set of curves
 * per phase result. Chart titles and units follow the project unit system and are rewritten on
 * refresh, on new data and after each reload.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Common;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using OxyPlot;
using Providers;
using Providers.DataFormater;
using Providers.Validation.ModelValidation.Cage;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Wall;
using SydeNo;
using Utils = Common.Utils;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.Licence;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using Unity;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModel.Charts;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.PhaseEnvelope;

namespace ViewModels.ViewModel.UlsChecks
{
    /// <summary>
    /// Used as the only card of Module2UlsChecksViewModel; holds the two charts and passes envelope
    /// selection work to EnvelopeSelectionHandler.
    /// </summary>
    public class CageUlsChecksViewModel : AbstractCageResultViewModel, ICageUlsChecksViewModel
    {
        /// <summary>
        /// Graph-or-table mode, applied to both charts through the ShowGraphTable setter.
        /// </summary>
        private EnumGraphTable _showGraphTable;
        /// <summary>
        /// Both charts get series only from ReloadResults; the constructors just receive or resolve
        /// them.
        /// </summary>
        public IGraphWithTableViewModel AllowableBendingMomentChart { get; }
        public IGraphWithTableViewModel AllowableShearChart { get; }

        /// <summary>
        /// Receives the Update, Refresh and SetDatas calls made on this view model.
        /// </summary>
        public IEnvelopeSelectionHandlerViewModel EnvelopeSelectionHandler { get; set; }

        /// <summary>
        /// Running extents of the plotted values, in the project unit system. The moment and shear
        /// bounds drive each chart's X axis, and _yMin/_yMax drive the Y range the charts share.
        /// UpdateGraphs resets them before each rebuild, so values never carry over between
        /// reloads.
        /// </summary>
        private double _minAllowableMoment = double.PositiveInfinity;
        private double _maxAllowableMoment = double.NegativeInfinity;
        private double _maxAllowableShear = double.NegativeInfinity;
        private double _minAllowableShear = double.PositiveInfinity;
        private double _yMin = double.PositiveInfinity;
        private double _yMax = double.NegativeInfinity;

        /// <summary>
        /// Designer-only constructor that resolves the charts, handler and file from the service
        /// locator. Outside design mode it throws at once, so runtime creation must go through the
        /// injection constructor.
        /// </summary>
        public CageUlsChecksViewModel()
            : base(IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
        {
            if (!IsInDesignMode)
            {
                throw new Exception("Design constructor only");
            }

            AllowableBendingMomentChart = ServiceLocator.Current.GetInstance<IGraphWithTableViewModel>();
            AllowableShearChart = ServiceLocator.Current.GetInstance<IGraphWithTableViewModel>();
            EnvelopeSelectionHandler = ServiceLocator.Current.GetInstance<IEnvelopeSelectionHandlerViewModel>();
            _context = ServiceLocator.Current.GetInstance<IScageFile>();
            UpdateChartsTitle();

        }

        /// <summary>
        /// Constructor used by the Unity container. Unlike the design constructor it sets no chart
        /// titles; they are written on the first SetDatas, Refresh or reload.
        /// </summary>
        [InjectionConstructor]
        public CageUlsChecksViewModel(IGraphWithTableViewModel allowableBendigMomentChart, IGraphWithTableViewModel allowableShearChart,
            IEnvelopeSelectionHandlerViewModel envelopeSelectionHandler, IScageFile scageFile)
            : base(scageFile)
        {
            EnvelopeSelectionHandler = envelopeSelectionHandler;
            AllowableBendingMomentChart = allowableBendigMomentChart;
            AllowableShearChart = allowableShearChart;
        }

        /// <summary>
        /// Setting the mode switches both charts at once, before the property change is raised.
        /// </summary>
        public EnumGraphTable ShowGraphTable
        {
            get
            {
                return _showGraphTable;
            }
            set
            {
                _showGraphTable = value;
                ChangeTableVisibility();
                RaisePropertyChanged(nameof(ShowGraphTable));
            }
        }

        /// <summary>
        /// Any value other than Graph selects the table view; null charts or commands are skipped.
        /// </summary>
        private void ChangeTableVisibility()
        {
            if (ShowGraphTable == EnumGraphTable.Graph)
            {
                AllowableBendingMomentChart?.ShowGraphCommand?.Execute(null);
                AllowableShearChart?.ShowGraphCommand?.Execute(null);
            }
            else
            {
                AllowableBendingMomentChart?.ShowTableCommand?.Execute(null);
                AllowableShearChart?.ShowTableCommand?.Execute(null);
            }
        }

        /// <summary>
        /// Only the envelope selection is updated here; chart series are rebuilt solely by
        /// ReloadResults.
        /// </summary>
        public override void Update()
        {
            EnvelopeSelectionHandler.Update();
        }

        /// <summary>
        /// Refreshes the envelope choice and the titles, while the series stay as they were last
        /// built.
        /// </summary>
        public override void Refresh()
        {
            EnvelopeSelectionHandler.Refresh();
            UpdateChartsTitle();
            base.Refresh();
        }

        /// <summary>
        /// The handler is given _context only after base.SetDatas has run, and titles are then
        /// recomputed for the new file's unit system.
        /// </summary>
        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);
            EnvelopeSelectionHandler.SetDatas(_context);
            UpdateChartsTitle();
        }

        /// <summary>
        /// Runs in this order: licence check, visible indicator, empty charts, validation, rebuild.
        /// Each early exit after the licence check sets the indicator to Collapsed, while a
        /// successful rebuild sets it to Hidden. Without a licence, only a no-licence message is
        /// sent, and the method returns before the charts are touched.
        /// </summary>
        public override async Task ReloadResults()
        {
            ILicenceProvider licenceProvider = ServiceLocator.Current.GetInstance<ILicenceProvider>();
            licenceProvider.LogIn();
            if (!licenceProvider.IsLoggedScage)
            {
                ServiceLocator.Current.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>()
                    .Send(UserErrorMessage.NoLicenceErrorMessage);
                return;
            }

            // Charts are emptied and rendered before validation, so an invalid cage or empty
            // envelope leaves blank charts rather than earlier curves.
            GraphReloadingVisibility = Visibility.Visible;
            AllowableBendingMomentChart.SeriesCollection = new SeriesCollection();
            AllowableShearChart.SeriesCollection = new SeriesCollection();
            AllowableBendingMomentChart.Render();
            AllowableShearChart.Render();

            // Validation runs on a wrapper over the project cage; an invalid cage stops the reload
            // after the charts were cleared.
            var cage = new ValidatableRectangularCage(_project.Cage, _project, _projectInfos);
            cage.Validate();

            // Needs an envelope list and a selected envelope on the phasage; otherwise the charts
            // stay empty.
            if (_project?.Phasage?.Envelopes == null || _project.Phasage.SelectedEnvelope == null ||
                _project.Phasage.Envelopes.Count < 0 || !cage.IsValid)
            {
                GraphReloadingVisibility = Visibility.Collapsed;
                return;
            }

            // Requires at least one phase result and, in the first one, at least one load result.
            if (_project.Phasage.SelectedEnvelope.Module2Results == null ||
                _project.Phasage.SelectedEnvelope.Module2Results.Count == 0 ||
                _project.Phasage.SelectedEnvelope.Module2Results[0].LoadResults.Count == 0)
            {
                GraphReloadingVisibility = Visibility.Collapsed;
                return;
            }

            // Fills and renders both charts; base.Refresh follows only on this path.
            UpdateGraphs(_project.Phasage.SelectedEnvelope);

            GraphReloadingVisibility = Visibility.Hidden;
            base.Refresh();
        }

        /// <summary>
        /// Resets the extents to double.MaxValue and double.MinValue so the first real value
        /// replaces them, then derives the axis ranges from what GeneratePhaseGraphs collected.
        /// </summary>
        private void UpdateGraphs(IEnvelope envelope)
        {
            _minAllowableMoment = double.MaxValue;
            _maxAllowableMoment = double.MinValue;
            _maxAllowableShear = double.MinValue;
            _minAllowableShear = double.MaxValue;
            _yMin = double.MaxValue;
            _yMax = double.MinValue;

            // Titles are rewritten before the axes are set, using the project's current unit
            // system.
            GeneratePhaseGraphs(envelope);
            UpdateChartsTitle();

            // X bounds are rounded to two decimals before the padding below is computed from them.
            AllowableBendingMomentChart.XMinValue = Math.Round(_minAllowableMoment, 2);
            AllowableBendingMomentChart.XMaxValue = Math.Round(_maxAllowableMoment, 2);
            // Y limits come only from phase load levels, not from the section validity domain, and
            // are not padded.
            AllowableBendingMomentChart.GraphYMaxValue = _yMax;
            AllowableBendingMomentChart.GraphYMinValue = _yMin;
            // The drawn X range is widened by 5% of the span on each side. For example, moments
            // from -120 to 380 give a span of 500, so the drawn range runs from -145 to 405.
            AllowableBendingMomentChart.GraphXMinValue = AllowableBendingMomentChart.XMinValue - 0.05 * (AllowableBendingMomentChart.XMaxValue - AllowableBendingMomentChart.XMinValue);
            AllowableBendingMomentChart.GraphXMaxValue = AllowableBendingMomentChart.XMaxValue + 0.05 * (AllowableBendingMomentChart.XMaxValue - AllowableBendingMomentChart.XMinValue);

            AllowableShearChart.XMinValue = Math.Round(_minAllowableShear, 2);
            AllowableShearChart.XMaxValue = Math.Round(_maxAllowableShear, 2);
            AllowableShearChart.GraphYMaxValue = _yMax;
            AllowableShearChart.GraphYMinValue = _yMin;
            AllowableShearChart.GraphXMinValue = AllowableShearChart.XMinValue - 0.05 * (AllowableShearChart.XMaxValue - AllowableShearChart.XMinValue);
            AllowableShearChart.GraphXMaxValue = AllowableShearChart.XMaxValue + 0.05 * (AllowableShearChart.XMaxValue - AllowableShearChart.XMinValue);

            AllowableBendingMomentChart.Render();
            AllowableShearChart.Render();
        }

        /// <summary>
        /// Adds to the already emptied series collections: four dashed black resistance curves
        /// first, then per phase a solid M+ and M- pair on the moment chart and a V curve on the
        /// shear chart. While adding points it widens the extent fields that UpdateGraphs reads
        /// afterwards. All x values are converted to the project unit system, and z is the
        /// converted level rounded to two decimals.
        /// </summary>
        private void GeneratePhaseGraphs(IEnvelope envelope)
        {
            var phaseResults = envelope.Module2Results;
            var options = ServiceLocator.Current.GetInstance<IOptionFile>();

            ConcreteDesign concreteDesignUls = new ConcreteDesign(_project.WallMaterial.Concrete, _project.WallMaterial.ConcreteDesignParameters);

            SteelDesign steelDesignUls = new SteelDesign(_project.WallMaterial.Steel, _project.WallMaterial.PartialFactors[envelope.UlsSituation].GammaS, _project.WallMaterial.PartialFactors[envelope.UlsSituation].AlphaE);

            DesignMaterials dsgnMatUls = new DesignMaterials();
            dsgnMatUls.ConcreteDesignUls = concreteDesignUls;
            dsgnMatUls.SteelDesignUls = steelDesignUls;

            // Positive and negative resisting moment curves; only the positive one appears in the
            // legend, labelled for the pair.
            var pos = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                LineStyle = LineStyle.Dash,
                Color = Colors.Black,
                Title = "Mres+",
                Graphlegend = "Mres",
                ShowInLegend = true,
            };
            var neg = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                LineStyle = LineStyle.Dash,
                Color = Colors.Black,
                Title = "Mres-",
            };
            // Shear resistance is drawn symmetrically as +v and -v from one resistant shear value
            // per section.
            var posVd = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                LineStyle = LineStyle.Dash,
                Color = Colors.Black,
                Title = "VΔ+",
                Graphlegend = "VΔ",
                ShowInLegend = true,
            };

            var negVd = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
            {
                DataPointValues = new List<DataPoint>(),
                StrokeThickness = 2,
                LineStyle = LineStyle.Dash,
                Color = Colors.Black,
                Title = "VΔ-",
            };

            // Only levels inside this band get real values: from 0.2 m below the first section's
            // level down to 0.2 m above the last one. The section list is therefore read as
            // ordered top to bottom and must not be empty. For example, sections from 0 m down to
            // -20 m give a band from -0.2 m to -19.8 m, so a section at -0.1 m is plotted at x =
            // 0.
            Length topLevelConsidered = _project.Cage.CageResults.EnvelopeResults.SectionValidityDomain[0].Level - Length.FromMeters(0.2);
            Length bottomLevelConsidered = _project.Cage.CageResults.EnvelopeResults.SectionValidityDomain[_project.Cage.CageResults.EnvelopeResults.SectionValidityDomain.Count - 1].Level + Length.FromMeters(0.2);
            // Each section adds one point to each of the four curves, so they keep equal length
            // whether a value or zero is plotted.
            foreach (var section in _project.Cage.CageResults.EnvelopeResults.SectionValidityDomain)
            {
                var z = Math.Round(DataFormater.Formater(section.Level, EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem), 2);
                // Outside the band every curve gets x = 0 at that elevation, and the extents are
                // left unchanged.
                if (section.Level > topLevelConsidered || section.Level < bottomLevelConsidered)
                {
                    pos.DataPointValues.Add(new DataPoint(0.0, z));
                    negVd.DataPointValues.Add(new DataPoint(0.0, z));
                    neg.DataPointValues.Add(new DataPoint(0.0, z));
                    posVd.DataPointValues.Add(new DataPoint(0.0, z));
                }
                else
                {
                    // Without a resistant bending result both moment points are NaN, while shear
                    // resistance is still plotted.
                    var nI = section.Uls.ResistantBending;
                    double v = Math.Round(DataFormater.Formater(section.Uls.ResistantShear, EnumDataFormat.KiloNewtonForce).GetDouble(_projectInfos.UnitSystem), 2);
                    double vd = -v;


                    double posMaxValue = double.NaN;
                    double negMinValue = double.NaN;
                    if (nI != null)
                    {
                        posMaxValue = Math.Round(DataFormater.Formater(nI.Positive, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_projectInfos.UnitSystem), 2);
                        negMinValue = Math.Round(DataFormater.Formater(nI.Negative, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_projectInfos.UnitSystem), 2);
                    }

                    // Shear extents take +v as the upper candidate and -v as the lower one.
                    posVd.DataPointValues.Add(new DataPoint(v, z));
                    negVd.DataPointValues.Add(new DataPoint(vd, z));
                    _maxAllowableShear = Utils.NoNaNMax(_maxAllowableShear, v);
                    _minAllowableShear = Utils.NoNaNMin(_minAllowableShear, vd);

                    // With the reversed sign convention both moments are negated and swap roles
                    // for the extents. The negated negative resistance sets the maximum and the
                    // negated positive one sets the minimum. For example, +500 and -300 become
                    // -500 and 300, giving a max candidate of 300 and a min candidate of -500.
                    if (options.ChangeBendingMomentSignConvention)
                    {
                        posMaxValue = -posMaxValue;
                        negMinValue = -negMinValue;
                        _maxAllowableMoment = Utils.NoNaNMax(_maxAllowableMoment, negMinValue);
                        _minAllowableMoment = Utils.NoNaNMin(_minAllowableMoment, posMaxValue);
                    }
                    else
                    {
                        _maxAllowableMoment = Utils.NoNaNMax(_maxAllowableMoment, posMaxValue);
                        _minAllowableMoment = Utils.NoNaNMin(_minAllowableMoment, negMinValue);
                    }
                    pos.DataPointValues.Add(new DataPoint(posMaxValue, z));
                    neg.DataPointValues.Add(new DataPoint(negMinValue, z));
                }
            }
            AllowableBendingMomentChart.SeriesCollection.Add(pos);
            AllowableBendingMomentChart.SeriesCollection.Add(neg);
            AllowableShearChart.SeriesCollection.Add(posVd);
            AllowableShearChart.SeriesCollection.Add(negVd);

            // Phase labels start at P1 and follow the order of the envelope's phase results.
            int i = 1;
            var colors = new LineColorEnumerator();
            foreach (IPhaseResult phaseResult in phaseResults)
            {
                // Each phase's LoadResults is read as top-to-bottom: the last item gives the
                // lowest level and the first gives the highest. Levels are converted to the
                // project unit system, like the points themselves.
                _yMin = Math.Min(_yMin, DataFormater.Formater(phaseResult.LoadResults[phaseResult.LoadResults.Count - 1].Loads.Level, EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem));
                // The first phase uses the enumerator's starting colour, because Current is read
                // before MoveNext.
                _yMax = Math.Max(_yMax, DataFormater.Formater(phaseResult.LoadResults[0].Loads.Level, EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem));

                Color color = colors.Current;
                colors.MoveNext();

                // M+ and M- share the phase colour; only M+ shows in the legend, with a label
                // covering the pair.
                var serieM = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 2,
                    LineStyle = LineStyle.Solid,
                    Color = color,
                    Title = $"P{i}\nM+",
                    Graphlegend = $"P{i} M",
                    ShowInLegend = true,
                };
                var serieMM = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 2,
                    LineStyle = LineStyle.Solid,
                    Color = color,
                    Title = $"P{i}\nM-",
                };
                var serieV = new LineSeries(ChartHelper.FormatNumber, ChartHelper.FormatNumber)
                {
                    DataPointValues = new List<DataPoint>(),
                    StrokeThickness = 2,
                    LineStyle = LineStyle.Solid,
                    Color = color,
                    Title = $"P{i}\nV",
                    Graphlegend = $"P{i} V",
                    ShowInLegend = true,
                };
                // Load points use the same band as the resistance curves, so both sets drop to
                // zero at the same ends.
                foreach (ILoadsSectionResults loadsSection in phaseResult.LoadResults)
                {
                    var sectionelevation = Math.Round(DataFormater.Formater(loadsSection.Loads.Level, EnumDataFormat.MeterLength).GetDouble(_projectInfos.UnitSystem), 2);
                    if (loadsSection.Loads.Level > topLevelConsidered || loadsSection.Loads.Level < bottomLevelConsidered)
                    {
                        serieV.DataPointValues.Add(new DataPoint(0.0, sectionelevation));
                        serieMM.DataPointValues.Add(new DataPoint(0.0, sectionelevation));
                        serieM.DataPointValues.Add(new DataPoint(0.0, sectionelevation));
                    }
                    else
                    {
                        // Action moments are converted but not rounded, unlike the resistance
                        // values.
                        double maxm = DataFormater.Formater(loadsSection.Loads.Uls.MPos, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_projectInfos.UnitSystem);
                        double minm = DataFormater.Formater(loadsSection.Loads.Uls.MNeg, EnumDataFormat.KiloNewtonMeterTorque).GetDouble(_projectInfos.UnitSystem);

                        // Same sign flip and role swap as for the resistance moments, so actions
                        // and resistances stay comparable on one axis.
                        if (options.ChangeBendingMomentSignConvention)
                        {
                            maxm = -maxm;
                            minm = -minm;
                            _maxAllowableMoment = Utils.NoNaNMax(_maxAllowableMoment, minm);
                            _minAllowableMoment = Utils.NoNaNMin(_minAllowableMoment, maxm);
                        }
                        else
                        {
                            _maxAllowableMoment = Utils.NoNaNMax(_maxAllowableMoment, maxm);
                            _minAllowableMoment = Utils.NoNaNMin(_minAllowableMoment, minm);
                        }

                        serieMM.DataPointValues.Add(new DataPoint(minm, sectionelevation));
                        serieM.DataPointValues.Add(new DataPoint(maxm, sectionelevation));

                        // A phase has a single shear curve, so the same v is offered to both the
                        // upper and the lower shear extent.
                        double v = DataFormater.Formater(loadsSection.Loads.Uls.V, EnumDataFormat.KiloNewtonForce).GetDouble(_projectInfos.UnitSystem);
                        _maxAllowableShear = Utils.NoNaNMax(_maxAllowableShear, v);
                        _minAllowableShear = Utils.NoNaNMin(_minAllowableShear, v);

                        serieV.DataPointValues.Add(new DataPoint(v, sectionelevation));
                    }
                }

                AllowableBendingMomentChart.SeriesCollection.Add(serieM);
                AllowableBendingMomentChart.SeriesCollection.Add(serieMM);

                AllowableShearChart.SeriesCollection.Add(serieV);

                ++i;
            }
        }

        /// <summary>
        /// Writes axis titles and units for both charts from the project unit system and localized
        /// labels, with X units given per cage. It reads _project.Phasage.PhasageParameters, so a
        /// phasage must exist whenever this runs, including from the design constructor.
        /// </summary>
        private void UpdateChartsTitle()
        {
            ScageBusinessLibrary.Options.IOptionFile options = ServiceLocator.Current.GetInstance<ScageBusinessLibrary.Options.IOptionFile>();
            AllowableBendingMomentChart.GraphYTitle = $"z [{DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, _projectInfos.UnitSystem)}]";
            AllowableBendingMomentChart.TableYTitle = $"z\n{DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, _projectInfos.UnitSystem)}";
            // A null unit text falls back to an empty string.
            AllowableBendingMomentChart.YUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, _projectInfos.UnitSystem) ?? "";
            AllowableBendingMomentChart.GraphXTitle = $"{LocalizationProvider.Get("UlsAllowableBendingMoment")} [{DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonMeterTorque, _projectInfos.UnitSystem)}/{LocalizationProvider.Get("Cage_")}]";
            AllowableBendingMomentChart.XUnit = $"{DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonMeterTorque, _projectInfos.UnitSystem)}/{LocalizationProvider.Get("Cage_")}";
            // Only the moment chart gets left and right legends, taken from the phasage
            // parameters; the shear chart hides them.
            AllowableBendingMomentChart.LeftLegend = _project.Phasage.PhasageParameters.LeftLegendOfGraph;
            AllowableBendingMomentChart.RightLegend = _project.Phasage.PhasageParameters.RightLegendOfGraph;

            AllowableShearChart.GraphYTitle = $"z [{DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, _projectInfos.UnitSystem)}]";
            AllowableShearChart.TableYTitle = $"z\n{DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, _projectInfos.UnitSystem)}";
            AllowableShearChart.YUnit = DataFormatToStringConverter.Convert(EnumDataFormat.MeterLength, _projectInfos.UnitSystem) ?? "";
            AllowableShearChart.GraphXTitle = $"{LocalizationProvider.Get("UlsAllowableShear")} [{DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonForce, _projectInfos.UnitSystem)}/{LocalizationProvider.Get("Cage_")}]";
            AllowableShearChart.XUnit = $"{DataFormatToStringConverter.Convert(EnumDataFormat.KiloNewtonForce, _projectInfos.UnitSystem)}/{LocalizationProvider.Get("Cage_")}";
            AllowableShearChart.ShowLeftAndRightLegend = false;
        }



    }
}
