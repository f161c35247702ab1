/*
 * Drives a chart card that plots wall design results against level and marks each design line on
 * the chart. UpdateCharts passes envelope results to a ChartHelper for the selected graph, then
 * UpdateAnnotations places one marker per valid design line. The selected line's marker is red and
 * the others black, and each X value depends on the selected graph and the ULS/SLS toggle.
 * Changing SelectedGraph or ShowElsElu broadcasts a RefreshMessage rather than redrawing directly.
 * SetDatas supplies the context and the design view model that the annotations read.
 * ShowCalculateButton and GraphOpacity dim the graph while results are stale and automatic
 * calculation is off.
 */
using CommonServiceLocator;


using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using MonitoredUndo;

using OxyPlot;

using Providers;
using Providers.DataFormater;

using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using SydeNo.GraphWithTable.ViewModel;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.Logging;
using SydeNo.Validation;

using UnitsNet;
using UnitsNet.Units;

using ViewModels.ViewModel.Charts;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.Rectangular;
using ViewModels.ViewModel.Data;
using ViewModels.Messages;

using DalveNo;
using Unity;
using SydeNo.ViewModels;
using ViewModels.ObservableModels;

namespace ViewModels.ViewModel.Shared
{
    public class GraphicalPickerViewModel : CardViewModel, IGraphicalPickerViewModel
    {
        /// <summary>
        /// Visible until UpdateCharts completes, which hides it.
        /// </summary>
        private Visibility _graphReloadingVisibility = Visibility.Visible;
        private EnumSlsUls _showElsElu = EnumSlsUls.Uls;
        private EnumGraph _selectedGraph = EnumGraph.Bending;
        private IRectangularDesignViewModel _design;

        /// <summary>
        /// Only the bending graph is offered for selection.
        /// </summary>
        public IReadOnlyList<EnumGraph> Graphs { get; } = new List<EnumGraph>{EnumGraph.Bending};
        
        public GraphicalPickerViewModel() : base(IsInDesignModeStatic? ServiceLocator.Current.GetInstance<IScageFile>():null)
        {
            EnvelopeSelectionHandler = ServiceLocator.Current.GetInstance<IEnvelopeSelectionHandlerViewModel>();
            ChartViewModel = ServiceLocator.Current.GetInstance<IGraphWithTableViewModel>(); 
        }

        [InjectionConstructor]
        public GraphicalPickerViewModel(IGraphWithTableViewModel chartViewModel, IScageFile scageFile, IEnvelopeSelectionHandlerViewModel envelopeSelectionHandler):base(scageFile)
        {
            EnvelopeSelectionHandler = envelopeSelectionHandler;
            ChartViewModel = chartViewModel;
            // Turns off table population in the shared graph-with-table view model.
            ChartViewModel.PopulateTable = false;

            // A no-op default, so callers can invoke SelectLevel without a null check.
            SelectLevel = (p,d,x) =>
            {
            };

        }

        public EnumUnitSystem UnitSystem => _projectInfos.UnitSystem;
        public IGraphWithTableViewModel ChartViewModel { get; }
  
        public IEnvelopeSelectionHandlerViewModel EnvelopeSelectionHandler { get; set; }

        public EnumSlsUls ShowElsElu
        {
                get => _showElsElu;
                set
                {
                    _showElsElu = value;
                    this.RaisePropertyChanged(nameof(ShowElsElu));
                    // The refresh is broadcast on every set, even when the value is unchanged.
                    ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
                }

        }

        public async Task UpdateCharts(EnvelopeGraphResult results)
        {
            var chartHelper= new ChartHelper(_project, _project.Phasage.SelectedEnvelope,_projectInfos);
            // The last argument tells the helper whether the wall section is rectangular.
            await chartHelper.UpdateCharts(ChartViewModel, results, SelectedGraph, _project.CalculationParameters.SectionType==WallSectionType.Rectangular);
            UpdateAnnotations();
            // Annotations follow the chart update so the markers land on the new curves; the
            // loading indicator is hidden only after both.
            this.RaisePropertyChanged(nameof(ChartViewModel));
            GraphReloadingVisibility = Visibility.Hidden;
        }

        public void UpdateAnnotations()
        {
            // With no design or no lines, the previous annotations stay in place.
            if (_design?.DesignLines == null) return;
            var annotationsCollection = new AnnotationsCollection();
            foreach (var line in _design.DesignLines)
            {
                // Each line is validated against the rectangular section geometry; lines not
                // validated for calculation details get no marker.
                var vm = new Providers.Validation.ModelValidation.ValidatableRectangularDesignParameters(line.DesignParameters, _project.CalculationParameters.RectangularSectionGeometry);
                vm.Validate();
                if (!vm.IsValidatedForCalculationDetails) continue;
                var color= line == _design.SelectedLineDesignViewModel ? Colors.Red : Colors.Black;
                // The level is formatted as a meter length in the project's unit system and parsed
                // back, so Y is in the same display units as the chart.
                annotationsCollection.Add(new Annotation(){Y=double.Parse(line.Level.Value.Formater(EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem, "")),X=GetXValueForSelectedGraph(line), Color=color, Fill=color});
            }

            ChartViewModel.AnnotationsCollection = annotationsCollection;
            ChartViewModel.Render();
        }

        private double GetXValueForSelectedGraph(IRectangularLineDesignViewModel line)
        {
            var option = ServiceLocator.Current.GetInstance<IOptionFile>();
            // Every value is formatted into the project's unit system and parsed back to a double,
            // like Y. Shear supplies NaN for its SLS value.
            switch (SelectedGraph)
            {
                case EnumGraph.Shear:
                    return GetUlsOrSlsValue(
                        double.Parse(line.VUls.Value.Formater(EnumDataFormat.KiloNewtonForce).Get(_projectInfos.UnitSystem, "")),
                        double.NaN);
                case EnumGraph.Axial:
                    return GetUlsOrSlsValue(
                        double.Parse(line.NUls.Value.Formater(EnumDataFormat.KiloNewtonForce).Get(_projectInfos.UnitSystem, "")),
                        double.Parse(line.NSls.Value.Formater(EnumDataFormat.KiloNewtonForce).Get(_projectInfos.UnitSystem, "")));
                case EnumGraph.Longitudinal:
                    // Because && binds tighter than ||, only the moment of the state being shown
                    // is tested. Example, ULS shown: MUls = -50 gives X = AsRight ULS (say 3.2),
                    // while MUls = 50 gives X = -AsLeft ULS (say -2.5).
                    return line.MUls.Value.Value < 0 && ShowElsElu==EnumSlsUls.Uls || line.MSls.Value.Value<0 && ShowElsElu == EnumSlsUls.Sls?
                            GetUlsOrSlsValue(
                                double.Parse(line.Results.Design.Uls.AsRight.Formater(EnumDataFormat.SquareCentimeterArea).Get(_projectInfos.UnitSystem, "")),
                                double.Parse(line.Results.Design.Sls.AsRight.Formater(EnumDataFormat.SquareCentimeterArea).Get(_projectInfos.UnitSystem, ""))):
                            GetUlsOrSlsValue(
                                -double.Parse(line.Results.Design.Uls.AsLeft.Formater(EnumDataFormat.SquareCentimeterArea).Get(_projectInfos.UnitSystem, "")),
                                -double.Parse(line.Results.Design.Sls.AsLeft.Formater(EnumDataFormat.SquareCentimeterArea).Get(_projectInfos.UnitSystem, "")));
                case EnumGraph.Transversal:
                    return GetUlsOrSlsValue(
                        double.Parse(line.Results.Design.Uls.Shear.Astrans.Formater(EnumDataFormat.SquareCentimeterArea).Get(_projectInfos.UnitSystem, "")),
                        double.Parse(line.Results.Design.Uls.Shear.Astrans.Formater(EnumDataFormat.SquareCentimeterArea).Get(_projectInfos.UnitSystem, "")));
                default:
                    var val= GetUlsOrSlsValue(
                        double.Parse(line.MUls.Value.Formater(EnumDataFormat.KiloNewtonMeterTorque).Get(_projectInfos.UnitSystem, "")),
                        double.Parse(line.MSls.Value.Formater(EnumDataFormat.KiloNewtonMeterTorque).Get(_projectInfos.UnitSystem, "")));
                    // Under the alternative sign convention the moment is mirrored, for example
                    // 120 becomes -120.
                    return !option.ChangeBendingMomentSignConvention ? val : -val;

            }
        }

        private double GetUlsOrSlsValue(double uls, double sls)
        {
            // Reads the backing field, which the ShowElsElu setter updates.
            return _showElsElu == EnumSlsUls.Uls ? uls : sls;
        }

        public EnumGraph SelectedGraph
        {
            get => _selectedGraph;
            set
            {
                _selectedGraph = value;
                this.RaisePropertyChanged(nameof(SelectedGraph));
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
            }
        }

        /// <summary>
        /// Both properties read the context on each access, so they follow the case that is current
        /// at that moment.
        /// </summary>
        private IProjectInfos _projectInfos => _context.ProjectInfos;
        private IScageProject _project => _context.ProjectCaseManager.CurrentCase.ScageProject;

        public Visibility GraphReloadingVisibility
        {
            get => _graphReloadingVisibility;
            set => Set(ref _graphReloadingVisibility, value);
        }

        public Action<Point, DataPoint, int> SelectLevel { get; set; }

        public void SetDatas(IScageFile scageFile, IRectangularDesignViewModel design)
        {
            SetDatas(scageFile);
            _design = design;
            // The selection handler receives the same context as this card.
            EnvelopeSelectionHandler.SetDatas(_context);
            this.RaisePropertyChanged(nameof(UnitSystem));
        }

        public override void Update()
        {
            // Only the envelope selection handler is updated here.
            EnvelopeSelectionHandler.Update();
        }

        public override void Refresh()
        {
            // These properties depend on project and option state, so bindings are told to re-read
            // them.
            base.Refresh();
            this.RaisePropertyChanged(nameof(EnvelopeSelectionHandler));
            this.RaisePropertyChanged(nameof(ShowCalculateButton));
            this.RaisePropertyChanged(nameof(GraphOpacity));
            EnvelopeSelectionHandler.Refresh();
        }

        private ICommand _calculateCommand;
        public ICommand CalculateCommand
        {
            get
            {
                // Created on first access and reused afterwards.
                return _calculateCommand ?? (_calculateCommand = new RelayCommand(() =>
                {
                    // Requests a recalculation by broadcasting a DataChangedMessage for Module1
                    // instead of calculating here.
                    ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1, true));
                }));
            }
            
        }

        /// <summary>
        /// Results count as stale when the selected envelope or its shifted curves have changed.
        /// </summary>
        private bool _hasChanged=>
            _project.Phasage.SelectedEnvelope.HasChangedShiftedCurves ||
            _project.Phasage.SelectedEnvelope.HasChanged;

        public virtual bool ShowCalculateButton
        {
            get
            {
                // With automatic calculation on, the button stays hidden even when results are
                // stale.
                if (ServiceLocator.Current.GetInstance<IOptionFile>().CalculateAutomatically) return false;
                if (_hasChanged) return true;
                return false;
            }
        }

        public double GraphOpacity
        {
            get
            {
                // Opacity is 0.2 while the calculate button is shown and 1 otherwise.
                if (!ShowCalculateButton) return 1;
                return 0.2;
            }

        }


    }
}
