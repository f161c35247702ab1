/*
 * Builds the envelope result charts for the current project case, for the limit state picked by
 * ShowElsElu (SLS or ULS), in graph or table mode. The abstract view model owns an envelopes view
 * model and the graph-visibility view models from GraphTypes, and passes SetDatas, Update, Refresh
 * and messaging calls on to them. ShowResults picks a rectangular or circular generation service
 * from the wall section type and requests only the visible graph types. It stores the result on
 * the selected envelope and hands it to the subclass's UpdateCharts. EnvelopeGraphResult carries
 * one series collection per plotted quantity, and SeriesBounds carries the matching extremes.
 */
using GalaSoft.MvvmLight;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Shared;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.Logging;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using ViewModels.Messages;
using ViewModels.Shared;
using DataFormater = Providers.DataFormater.MeterLengthDataFormater;

namespace ViewModels.ViewModel.Shared.PhaseEnvelope
{
    /// <summary>
    /// Subclasses supply the change tracking (_hasChanged, _dataChangedType), the phase flags,
    /// GraphTypes, the table switch and the chart update. The base class wires these into loading,
    /// refreshing and the calculate button.
    /// </summary>
    public abstract class PhasesEnvelopesBasedViewModel : UndoableDataVm<IScageFile>, IPhasesEnvelopesBasedViewModel
    {
        /// <summary>
        /// Resolved through the current case on every access, so it follows a switch of case
        /// instead of keeping the project seen at construction.
        /// </summary>
        protected IScageProject _project => _context.ProjectCaseManager.CurrentCase.ScageProject;
        protected IProjectInfos _projectInfos => _context.ProjectInfos;
        public IEnvelopesViewModel EnvelopesViewModel { get; protected set; }
        protected EnumSlsUls _showElsElu;
        private EnumGraphTable _showGraphTable;
        private Visibility _graphReloadingVisibility;
        private ICommand _calculateCommand;
        protected abstract bool _showDesignData { get; }

        protected abstract void ChangeTableVisibility();

        protected abstract Task UpdateCharts(EnvelopeGraphResult results);

        public string ElsEluLocalizedText => LocalizationProvider.Get(ShowElsElu.ToString());

        protected abstract bool _showPhases { get; }
        public bool IsUls => ShowElsElu == EnumSlsUls.Uls;
        public abstract ObservableCollection<IGraphVisibilityViewModel> GraphTypes { get; }
        /// <summary>
        /// The setter has no equality check, so assigning the same value still raises both
        /// notifications and broadcasts a RefreshMessage to every messenger listener.
        /// </summary>
        public virtual EnumSlsUls ShowElsElu
        {
            get => _showElsElu;
            set
            {
                _showElsElu = value;
                RaisePropertyChanged(nameof(ShowElsElu));
                RaisePropertyChanged(nameof(IsUls));
                ServiceLocator.Current.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>().Send(new RefreshMessage());
            }
        }

        /// <summary>
        /// ChangeTableVisibility runs before the notification, so the subclass already sees the new
        /// mode when bindings react.
        /// </summary>
        public EnumGraphTable ShowGraphTable
        {
            get => _showGraphTable;
            set
            {
                _showGraphTable = value;
                ChangeTableVisibility();
                RaisePropertyChanged(nameof(ShowGraphTable));
            }
        }

        /// <summary>
        /// Gives the unit of the project's unit system when the work width is per unit length, or
        /// an empty string if the formatter returns null. Any other work width, or a null project,
        /// gives the literal "cage".
        /// </summary>
        protected string LocalizedWorkWidth => _project?.WorkWidth == EnumWorkWidth.UnitLength ? DataFormater.GetUnit(_projectInfos.UnitSystem) ?? "" : "cage";

        /// <summary>
        /// Order matters: the base stores the file first, then the envelopes get the context and
        /// each graph type gets the same file.
        /// </summary>
        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);

            EnvelopesViewModel.SetDatas(_context);

            foreach (var x in GraphTypes)
            {
                x.SetDatas(scageFile);
            }
        }

        /// <summary>
        /// Blocks the calling thread until ShowResults and its awaited chart updates have finished.
        /// </summary>
        public void ReloadResultsSync()
        {
            ShowResults().Wait();
        }

        /// <summary>
        /// Starts true so the first Update reloads the envelopes. Update then clears it, and later
        /// Updates skip that reload until something sets it again.
        /// </summary>
        public bool ToReload { get; set; } = true;

        protected abstract void Notify();

        protected abstract DataChangedType _dataChangedType { get; }

        protected abstract bool _hasChanged { get; }

        /// <summary>
        /// _showDesignData is read here, while the base constructor is running and before any
        /// subclass constructor body, so its override must not rely on state that the subclass
        /// constructor sets.
        /// </summary>
        protected PhasesEnvelopesBasedViewModel(IScageFile scageFile) : base(scageFile)
        {
            EnvelopesViewModel = new EnvelopesViewmodel(_showDesignData,_context);
        }

        public override void Update()
        {
            base.Update();

            if (ToReload)
            {
                EnvelopesViewModel.Update();
                ToReload = false;
            }
        }

        /// <summary>
        /// ShowCalculateButton and GraphOpacity depend on the option file and _hasChanged, which
        /// raise no notifications of their own, so they are re-raised here together with the
        /// limit-state properties.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            foreach (var gt in GraphTypes)
                gt.Refresh();



            RaisePropertyChanged(nameof(ShowElsElu));
            RaisePropertyChanged(nameof(IsUls));
            RaisePropertyChanged(nameof(ElsEluLocalizedText));
            RaisePropertyChanged(nameof(ShowCalculateButton));
            RaisePropertyChanged(nameof(GraphOpacity));
            EnvelopesViewModel.Refresh();
        }

        /// <summary>
        /// Generation runs on the thread pool. The button and opacity are re-raised afterwards
        /// because the calculation state may have changed meanwhile.
        /// </summary>
        public async Task ReloadResults()
        {
            await Task.Run(() => ShowResults());

            RaisePropertyChanged(nameof(ShowCalculateButton));
            RaisePropertyChanged(nameof(GraphOpacity));
        }

        public EnumUnitSystem UnitSystem => _projectInfos.UnitSystem;

        public override void ConnectMessaging()
        {
            base.ConnectMessaging();

            EnvelopesViewModel.ConnectMessaging();
        }

        public Visibility GraphReloadingVisibility 
        { 
            get => _graphReloadingVisibility;
            set => Set(ref _graphReloadingVisibility, value);
        }

        public override void DisconnectMessaging()
        {
            base.DisconnectMessaging();
            EnvelopesViewModel.DisconnectMessaging();
        }
        /// <summary>
        /// Set skips notification when the value is already Visible, so the explicit raise makes
        /// sure bindings are told again. ShowResults hides the indicator again on its early return
        /// and after the charts are updated.
        /// </summary>
        public void WaitForResults()
        {
            GraphReloadingVisibility = Visibility.Visible;
            RaisePropertyChanged(nameof(GraphReloadingVisibility));
        }

        /// <summary>
        /// Defaults to the phasage parameters of the project, and subclasses may override it.
        /// </summary>
        protected virtual bool _showPhasesGraph => _project.Phasage.PhasageParameters.ShowPhasesGraph;

        public virtual async Task ShowResults()
        {
            // No generation happens without a selected envelope on both the project and the
            // envelopes view model, or while inputs are flagged as changed. In those cases only
            // the indicator is hidden and the method returns.
            if (_project.Phasage.SelectedEnvelope == null || EnvelopesViewModel.SelectedEnvelope == null || _hasChanged)
            {
                GraphReloadingVisibility = Visibility.Hidden;
                RaisePropertyChanged(nameof(GraphReloadingVisibility));
                return;
            }

            // Timing starts after the guard, so the logged duration covers only generation and
            // chart update.
            var sw = Stopwatch.StartNew();

            IGraphGenerationService generationService;
            // Only Rectangular gets the rectangular service, and every other section type falls
            // back to the circular one. Both receive the project's selected envelope, not the one
            // held by the envelopes view model, plus the current limit state.
            if (_project.CalculationParameters.SectionType == WallSectionType.Rectangular)
                generationService = new RectangularGraphGenerationService(_context.ProjectCaseManager.CurrentCase.ScageProject, _context.ProjectInfos, _project.Phasage.SelectedEnvelope, ShowElsElu);
            else
                generationService = new CircularGraphGenerationService(_context.ProjectCaseManager.CurrentCase.ScageProject, _context.ProjectInfos, _project.Phasage.SelectedEnvelope, ShowElsElu);


            if (ShowElsElu == EnumSlsUls.Uls)
            {
                // ULS and SLS results are stored in separate slots of the envelope, so switching
                // the limit state does not overwrite the other one. UpdateCharts runs only when
                // the service returned a non-null result.
                EnvelopesViewModel.SelectedEnvelope.ResultsUls = generationService.GetGraphResults(GraphTypes.Where(x => x.IsVisible).Select(x => x.GraphType).ToList(), _showPhases, _showPhasesGraph);

                if (EnvelopesViewModel.SelectedEnvelope?.ResultsUls != null)
                    await Task.Run(() => UpdateCharts(EnvelopesViewModel.SelectedEnvelope.ResultsUls));

            }
            else
            {
                // Mirrors the ULS branch for the SLS slot, with the same visible-only graph list
                // and the same phase flags.
                EnvelopesViewModel.SelectedEnvelope.ResultsSls = generationService.GetGraphResults(GraphTypes.Where(x => x.IsVisible).Select(x => x.GraphType).ToList(), _showPhases, _showPhasesGraph);
                if (EnvelopesViewModel.SelectedEnvelope?.ResultsSls != null)
                {
                    await Task.Run(() => UpdateCharts(EnvelopesViewModel.SelectedEnvelope.ResultsSls));
                }
            }
            // The envelopes are refreshed after the charts so they show the newly stored results,
            // and the elapsed milliseconds are logged.
            GraphReloadingVisibility = Visibility.Hidden;
            RaisePropertyChanged(nameof(GraphReloadingVisibility));
            EnvelopesViewModel.Refresh();

            ServiceLocator.Current.GetInstance<ILoggerService>().Info($"Envelope results refreshed in {sw.ElapsedMilliseconds} ms");
        }

        /// <summary>
        /// Created once on first access and cached. Executing it computes nothing here: it sends a
        /// DataChangedMessage carrying the subclass's change type, true and the command name, and
        /// message listeners act on it.
        /// </summary>
        public ICommand CalculateCommand
        {
            get
            {
                if (_calculateCommand == null)
                {
                    _calculateCommand = new RelayCommand(() => ServiceLocator.Current.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>().Send(new DataChangedMessage(_dataChangedType, true, nameof(CalculateCommand))));
                }

                return _calculateCommand;
            }
        }

        /// <summary>
        /// Returns false whenever automatic calculation is on in the options. Otherwise it returns
        /// true only while _hasChanged is set. For example, with automatic calculation off and
        /// changed inputs it gives true, and GraphOpacity becomes 0.2.
        /// </summary>
        public virtual bool ShowCalculateButton
        {
            get 
            { 
                if(ServiceLocator.Current.GetInstance<IOptionFile>().CalculateAutomatically)
                    return false;

                if (_hasChanged)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Dims the charts to 0.2 while a manual calculation is pending, so outdated curves look
        /// faded; otherwise they stay fully opaque.
        /// </summary>
        public double GraphOpacity => ShowCalculateButton ? 0.2 : 1.0;
    }

    /// <summary>
    /// Every series collection starts as an empty collection, so a property the producer never
    /// assigns reads as empty rather than null.
    /// </summary>
    public class EnvelopeGraphResult
    {
        public ISeriesCollection Bending { get; set; } = new SeriesCollection();
        public ISeriesCollection Shear { get; set; } = new SeriesCollection();
        public ISeriesCollection AsLong { get; set; } = new SeriesCollection();
        public ISeriesCollection AsTrans { get; set; } = new SeriesCollection();
        public ISeriesCollection BendingX { get; set; } = new SeriesCollection();
        public ISeriesCollection BendingY { get; set; } = new SeriesCollection();
        public ISeriesCollection ShearX { get; set; } = new SeriesCollection();
        public ISeriesCollection ShearY { get; set; } = new SeriesCollection();
        public ISeriesCollection TauFlexuralMobilised { get; set; } = new SeriesCollection();
        public ISeriesCollection MCombined { get; set; } = new SeriesCollection();
        public ISeriesCollection TauShearMobilised { get; set; } = new SeriesCollection();
        public ISeriesCollection VCombined { get; set; } = new SeriesCollection();
        public ISeriesCollection TensileSteelStress { get; set; } = new SeriesCollection();
        public ISeriesCollection ConcreteCompressiveStress { get; set; } = new SeriesCollection();
        public ISeriesCollection CircularSlsCrack { get; set; } = new SeriesCollection();
        public ISeriesCollection Axial { get; set; } = new SeriesCollection();
        public SeriesBounds Bounds { get; set; } = new SeriesBounds();
    }

    /// <summary>
    /// Each maximum starts at double.MinValue and each minimum at double.MaxValue, so a running
    /// maximum or minimum over the points replaces the start value with the first point. A bound
    /// still at its start value means that no point contributed to it.
    /// </summary>
    public class SeriesBounds
    {
        public double MaxM { get; set; } = double.MinValue;
        public double MinM { get; set; } = double.MaxValue;
        public double MaxV { get; set; } = double.MinValue;
        public double MinV { get; set; } = double.MaxValue;
        public double MaxN { get; set; } = double.MinValue;
        public double MinN { get; set; } = double.MaxValue;
        public double MaxZ { get; set; } = double.MinValue;
        public double MinZ { get; set; } = double.MaxValue;
        public double MaxAsLong { get; set; } = double.MinValue;
        public double MaxAsTrans { get; set; } = double.MinValue;
        public double MinRequiredAsTrans { get; set; } = double.MaxValue;
        public double MinRequiredAsLongTop { get; set; } = double.MaxValue;
        public double MinRequiredAsLongBottom { get; set; } = double.MaxValue;
        public double MinAsLong { get; set; } = double.MaxValue;
        public double MinAsTrans { get; set; } = double.MaxValue;
        public double MaxMx { get; set; } = double.MinValue;
        public double MinMx { get; set; } = double.MaxValue;
        public double MaxMy { get; set; } = double.MinValue;
        public double MinMy { get; set; } = double.MaxValue;
        public double MaxVx { get; set; } = double.MinValue;
        public double MinVx { get; set; } = double.MaxValue;
        public double MaxVy { get; set; } = double.MinValue;
        public double MinVy { get; set; } = double.MaxValue;
        public double MaxTauFlexuralMobilised { get; set; } = double.MinValue;
        public double MinTauFlexuralMobilised { get; set; } = double.MaxValue;
        public double MaxMCombined { get; set; } = double.MinValue;
        public double MinMCombined { get; set; } = double.MaxValue;
        public double MaxTauShearMobilised { get; set; } = double.MinValue;
        public double MinTauShearMobilised { get; set; } = double.MaxValue;
        public double MaxVCombined { get; set; } = double.MinValue;
        public double MinVCombined { get; set; } = double.MaxValue;
        public double MaxTensileSteelStress { get; set; } = double.MinValue;
        public double MinTensileSteelStress { get; set; } = double.MaxValue;
        public double MaxConcreteCompressiveStress { get; set; } = double.MinValue;
        public double MinConcreteCompressiveStress { get; set; } = double.MaxValue;
        public double MaxCircularSlsCrack { get; set; } = double.MinValue;
        public double MinCircularSlsCrack { get; set; } = double.MaxValue;
    }
}
