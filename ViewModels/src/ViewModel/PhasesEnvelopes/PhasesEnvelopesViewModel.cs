/*
 * Phase-envelope results are shown as force charts, each with a table, and the section type of the
 * project picks which charts are used. Rectangular sections use single M, V and N charts. Circular
 * sections use N plus separate X and Y charts for moment and shear. UpdateCharts fills the charts
 * that match the section type from an EnvelopeGraphResult through a ChartHelper. The Show*
 * properties combine section type, the IsUls flag and the project's DisplayedGraphs list to decide
 * which charts are visible. SetDatas, ConnectMessaging, DisconnectMessaging and Refresh call the
 * base first and then pass the same call on to the phases and parameters child view models.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.Logging;
using SydeNo.ViewModels;
using Unity;
using ViewModels.Messages;
using ViewModels.ViewModel.Charts;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.PhaseEnvelope;

namespace ViewModels.ViewModel.PhasesEnvelopes;

public sealed class PhasesEnvelopesViewModel : PhasesEnvelopesBasedViewModel,
    IPhasesEnvelopesViewModel
{
    /// <summary>
    /// Design-time constructor: the base receives the service-located IScageFile only when
    /// IsInDesignModeStatic is true, and null otherwise.
    /// </summary>
    public PhasesEnvelopesViewModel() : base(IsInDesignModeStatic
        ? CommonServiceLocator.ServiceLocator.Current.GetInstance<IScageFile>()
        : null)
    {
        // The two lists are created before the design-mode check, so they exist even in the
        // instance that is about to throw.
        RectangularGraphTypes = new ObservableCollection<IGraphVisibilityViewModel>();
        CircularGraphTypes = new ObservableCollection<IGraphVisibilityViewModel>();
        // The check reads the default metadata value of the IsInDesignMode property on
        // FrameworkElement, and it throws unless that default is true.
        if (!(bool) DependencyPropertyDescriptor.FromProperty(DesignerProperties.IsInDesignModeProperty,
                typeof(FrameworkElement)).Metadata.DefaultValue)
            throw new Exception("Design mode only constructor");
        EnvelopesViewModel = new EnvelopesViewmodel();
    }

    /// <summary>
    /// Child view model that receives SetDatas, messaging and Refresh calls after the base has
    /// handled them.
    /// </summary>
    public IPhasesViewModel PhasesViewModel { get; }

    public IPhasageParametersViewModel Parameters { get; set; }

    /// <summary>
    /// Unity calls this constructor, which receives seven chart view models of the same interface
    /// type, told apart only by parameter position.
    /// </summary>
    [InjectionConstructor]
    public PhasesEnvelopesViewModel(IPhasesViewModel phasesViewModel, IPhasageParametersViewModel parameters,
        IScageFile scageFile, IGraphWithTableViewModel bendingMoments, IGraphWithTableViewModel bendingMomentsX,
        IGraphWithTableViewModel bendingMomentsY, IGraphWithTableViewModel shearForces,
        IGraphWithTableViewModel shearForcesX,
        IGraphWithTableViewModel shearForcesY, IGraphWithTableViewModel axialForces) : base(scageFile)
    {
        // Circular sections plot both directions: BendingX and ShearX are shown as the X
        // components, while BendingY and ShearY are the Y components.
        CircularGraphTypes = new ObservableCollection<IGraphVisibilityViewModel>
        {
            new GraphVisibilityViewModel(scageFile, EnumGraph.BendingX, false) {Label = "Mx"},
            new GraphVisibilityViewModel(scageFile, EnumGraph.BendingY, false) {Label = "My"},
            new GraphVisibilityViewModel(scageFile, EnumGraph.Axial, false) {Label = "N"},
            new GraphVisibilityViewModel(scageFile, EnumGraph.ShearX, false) {Label = "Vx"},
            new GraphVisibilityViewModel(scageFile, EnumGraph.ShearY, false) {Label = "Vy"}
        };

        // Rectangular sections use Bending and Shear as single-direction curves.
        RectangularGraphTypes = new ObservableCollection<IGraphVisibilityViewModel>
        {
            new GraphVisibilityViewModel(scageFile, EnumGraph.Bending, false) {Label = "M"},
            new GraphVisibilityViewModel(scageFile, EnumGraph.Axial, false) {Label = "N"},
            new GraphVisibilityViewModel(scageFile, EnumGraph.Shear, false) {Label = "V"}
        };
        // Only the chart view models matching the current section type are filled by UpdateCharts,
        // but all seven are stored so that switching section type needs no new instances.
        Parameters = parameters;
        PhasesViewModel = phasesViewModel;
        BendingMoments = bendingMoments;
        BendingMomentsX = bendingMomentsX;
        BendingMomentsY = bendingMomentsY;
        ShearForces = shearForces;
        ShearForcesX = shearForcesX;
        ShearForcesY = shearForcesY;
        AxialForces = axialForces;

        // Each chart's X tooltip label uses the same force symbol as the Label of its entry in the
        // graph type lists, and every Y tooltip label is "Z:".
        BendingMoments.GraphXTooltipDataLabel = "M:";
        BendingMoments.GraphYTooltipDataLabel = "Z:";

        BendingMomentsX.GraphXTooltipDataLabel = "Mx:";
        BendingMomentsX.GraphYTooltipDataLabel = "Z:";

        BendingMomentsY.GraphXTooltipDataLabel = "My:";
        BendingMomentsY.GraphYTooltipDataLabel = "Z:";

        ShearForces.GraphXTooltipDataLabel = "V:";
        ShearForces.GraphYTooltipDataLabel = "Z:";

        ShearForcesX.GraphXTooltipDataLabel = "Vx:";
        ShearForcesX.GraphYTooltipDataLabel = "Z:";

        ShearForcesY.GraphXTooltipDataLabel = "Vy:";
        ShearForcesY.GraphYTooltipDataLabel = "Z:";

        AxialForces.GraphXTooltipDataLabel = "N:";
        AxialForces.GraphYTooltipDataLabel = "Z:";

        // The reload indicator starts hidden.
        GraphReloadingVisibility = Visibility.Hidden;
    }


    /// <summary>
    /// Fills the charts for the current section type from the given results. A failure at any step
    /// is logged through the service-located ILoggerService and is not rethrown, so the charts
    /// awaited before the failure keep their new data.
    /// </summary>
    protected override async Task UpdateCharts(EnvelopeGraphResult results)
    {
        try
        {
            // The tables become read-only whenever the phasage parameters turn off
            // ShowPhasesGraph.
            var isReadOnly = !_project.Phasage.PhasageParameters.ShowPhasesGraph;

            // One helper, bound to the currently selected envelope, serves every chart update in
            // this call.
            var helper = new ChartHelper(_project, _project.Phasage.SelectedEnvelope, _projectInfos);

            // The axial chart is updated for both section types, and the last argument tells the
            // helper whether the section is circular.
            await helper.UpdateCharts(AxialForces, results, EnumGraph.Axial,
                _project.CalculationParameters.SectionType == WallSectionType.Circular);

            AxialForces.IsTableReadOnly = isReadOnly;
            RaisePropertyChanged(nameof(AxialForces));
            // For a rectangular section, three charts are refreshed: N, M and V. Any other section
            // type goes to the else branch and refreshes five charts: N, Mx, My, Vx and Vy.
            if (_project.CalculationParameters.SectionType == WallSectionType.Rectangular)
            {
                await helper.UpdateCharts(BendingMoments, results, EnumGraph.Bending);
                await helper.UpdateCharts(ShearForces, results, EnumGraph.Shear);

                BendingMoments.IsTableReadOnly = isReadOnly;
                ShearForces.IsTableReadOnly = isReadOnly;

                RaisePropertyChanged(nameof(BendingMoments));
                RaisePropertyChanged(nameof(ShearForces));
                RaisePropertyChanged(nameof(AxialForces));
            }
            else
            {
                // BendingX and ShearX feed the X-direction charts here; the Y-direction charts
                // use the BendingY and ShearY curves.
                await helper.UpdateCharts(BendingMomentsX, results, EnumGraph.BendingX,true);
                await helper.UpdateCharts(BendingMomentsY, results, EnumGraph.BendingY,true);
                await helper.UpdateCharts(ShearForcesX, results, EnumGraph.ShearX,true);
                await helper.UpdateCharts(ShearForcesY, results, EnumGraph.ShearY,true);

                BendingMomentsX.IsTableReadOnly = isReadOnly;
                BendingMomentsY.IsTableReadOnly = isReadOnly;
                ShearForcesX.IsTableReadOnly = isReadOnly;
                ShearForcesY.IsTableReadOnly = isReadOnly;

                RaisePropertyChanged(nameof(BendingMomentsX));
                RaisePropertyChanged(nameof(BendingMomentsY));
                RaisePropertyChanged(nameof(ShearForcesX));
                RaisePropertyChanged(nameof(ShearForcesY));

            }

            // Raised after the charts are refreshed, so a binding to GraphVisibility reads it
            // again.
            RaisePropertyChanged(nameof(GraphVisibility));
        }
        catch (Exception e)
        {
            CommonServiceLocator.ServiceLocator.Current.GetInstance<ILoggerService>()
                .Error(e.Message + ": " + e.StackTrace);
        }
    }

    /// <summary>
    /// Announces shifted-curve changes with the same DataChangedType that _dataChangedType returns.
    /// </summary>
    protected override void Notify()
    {
        CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessenger>().Send(
            new DataChangedMessage(DataChangedType.Module1ShiftedCurves));
    }


    /// <summary>
    /// True when at least one of the seven charts would be shown. For example, a rectangular
    /// section whose DisplayedGraphs holds only Axial still gives true through ShowAxialForces.
    /// </summary>
    public bool ShowGraphs =>
        ShowBendingMomentsX || ShowBendingMomentsY || ShowBendingMoments || ShowShearForces || ShowShearForcesX ||
        ShowShearForcesY || ShowAxialForces;


    public bool ShowBendingMomentsX
    {
        get
        {
            // The X/Y moment charts apply only to circular sections, so for a rectangular section
            // this returns false even when BendingX is in DisplayedGraphs.
            if (_project.CalculationParameters.SectionType == WallSectionType.Circular)
            {
                return _project.Phasage.DisplayedGraphs.Exists(x => x == EnumGraph.BendingX);
            }

            return false;
        }
    }

    public IGraphWithTableViewModel BendingMomentsX { get; }

    public bool ShowBendingMomentsY
    {
        get
        {
            if (_project.CalculationParameters.SectionType == WallSectionType.Circular)
            {
                return _project.Phasage.DisplayedGraphs.Exists(x => x == EnumGraph.BendingY);
            }

            return false;
        }
    }

    public IGraphWithTableViewModel BendingMomentsY { get; }

    public bool ShowBendingMoments
    {
        get
        {
            // The single moment chart applies only to rectangular sections.
            if (_project.CalculationParameters.SectionType == WallSectionType.Rectangular)
            {
                return _project.Phasage.DisplayedGraphs.Exists(x => x == EnumGraph.Bending);
            }

            return false;
        }
    }

    public IGraphWithTableViewModel BendingMoments { get; }

    public bool ShowShearForces
    {
        get
        {
            // Shear charts also require IsUls. For a rectangular section with Shear in
            // DisplayedGraphs, this returns true only when IsUls is true.
            if (IsUls && _project.CalculationParameters.SectionType == WallSectionType.Rectangular)
            {
                return _project.Phasage.DisplayedGraphs.Exists(x => x == EnumGraph.Shear);
            }

            return false;
        }
    }

    public IGraphWithTableViewModel ShearForces { get; }

    public bool ShowShearForcesX
    {
        get
        {
            // Same rule as ShowShearForces, but for circular sections and the ShearX curve.
            if (IsUls && _project.CalculationParameters.SectionType == WallSectionType.Circular)
            {
                return _project.Phasage.DisplayedGraphs.Exists(x => x == EnumGraph.ShearX);
            }

            return false;
        }
    }

    public IGraphWithTableViewModel ShearForcesX { get; }

    public bool ShowShearForcesY
    {
        get
        {
            if (IsUls && _project.CalculationParameters.SectionType == WallSectionType.Circular)
            {
                return _project.Phasage.DisplayedGraphs.Exists(x => x == EnumGraph.ShearY);
            }

            return false;
        }
    }

    public IGraphWithTableViewModel ShearForcesY { get; }

    /// <summary>
    /// The axial chart ignores section type and IsUls, and depends only on DisplayedGraphs.
    /// </summary>
    public bool ShowAxialForces => _project.Phasage.DisplayedGraphs.Exists(x => x == EnumGraph.Axial);

    public IGraphWithTableViewModel AxialForces { get; }

    /// <summary>
    /// Switches every chart between graph view and table view together. The null-conditional calls
    /// let this run on the design-time instance, where the chart view models are never assigned.
    /// </summary>
    protected override void ChangeTableVisibility()
    {
        if (ShowGraphTable == EnumGraphTable.Graph)
        {
            BendingMoments?.ShowGraphCommand?.Execute(null);
            BendingMomentsX?.ShowGraphCommand?.Execute(null);
            BendingMomentsY?.ShowGraphCommand?.Execute(null);
            ShearForces?.ShowGraphCommand?.Execute(null);
            ShearForcesX?.ShowGraphCommand?.Execute(null);
            ShearForcesY?.ShowGraphCommand?.Execute(null);
            AxialForces?.ShowGraphCommand?.Execute(null);
        }
        else
        {
            BendingMoments?.ShowTableCommand?.Execute(null);
            BendingMomentsX?.ShowTableCommand?.Execute(null);
            BendingMomentsY?.ShowTableCommand?.Execute(null);
            ShearForces?.ShowTableCommand?.Execute(null);
            ShearForcesX?.ShowTableCommand?.Execute(null);
            ShearForcesY?.ShowTableCommand?.Execute(null);
            AxialForces?.ShowTableCommand?.Execute(null);
        }
    }


    public Visibility GraphVisibility => BendingMoments.SeriesCollection.Count <= 0
        ? Visibility.Visible
        : Visibility.Visible;

    /// <summary>
    /// The child view models receive the base's _context, while each graph-visibility row receives
    /// the scageFile argument directly.
    /// </summary>
    public override void SetDatas(IScageFile scageFile)
    {
        base.SetDatas(scageFile);
        PhasesViewModel.SetDatas(_context);
        Parameters.SetDatas(_context);

        // Both lists are updated, not just the one GraphTypes currently returns, so a later change
        // of section type finds both up to date.
        foreach (var viewModel in CircularGraphTypes)
        {
            viewModel.SetDatas(scageFile);
        }

        foreach (var viewModel in RectangularGraphTypes)
        {
            viewModel.SetDatas(scageFile);
        }
    }


    /// <summary>
    /// The base connects first, and then the two child view models.
    /// </summary>
    public override void ConnectMessaging()
    {
        base.ConnectMessaging();

        PhasesViewModel.ConnectMessaging();
        Parameters.ConnectMessaging();
    }

    public override void DisconnectMessaging()
    {
        base.DisconnectMessaging();
        PhasesViewModel.DisconnectMessaging();
        Parameters.DisconnectMessaging();
    }

    /// <summary>
    /// The visibility rows are refreshed before the notifications, so bindings that re-read
    /// GraphTypes and the Show* flags see current values, for example after the section type
    /// changes.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();

        foreach (var viewModel in CircularGraphTypes)
        {
            viewModel.Refresh();
        }

        foreach (var viewModel in RectangularGraphTypes)
        {
            viewModel.Refresh();
        }

        RaisePropertyChanged(nameof(GraphTypes));
        RaisePropertyChanged(nameof(ShowGraphs));
        RaisePropertyChanged(nameof(ShowBendingMoments));
        RaisePropertyChanged(nameof(ShowShearForces));
        RaisePropertyChanged(nameof(ShowAxialForces));
        RaisePropertyChanged(nameof(ShowBendingMomentsX));
        RaisePropertyChanged(nameof(ShowBendingMomentsY));
        RaisePropertyChanged(nameof(ShowShearForcesX));
        RaisePropertyChanged(nameof(ShowShearForcesY));

        // The child view models are refreshed last, after this view model's own notifications.
        PhasesViewModel.Refresh();
        Parameters.Refresh();
    }

    /// <summary>
    /// Base hooks: this view model turns off design data and turns on phases.
    /// </summary>
    protected override bool _showDesignData => false;
    protected override bool _showPhases => true;

    /// <summary>
    /// Any section type other than Rectangular, not only Circular, gets the circular list with its
    /// five X/Y entries.
    /// </summary>
    public override ObservableCollection<IGraphVisibilityViewModel> GraphTypes
    {
        get
        {
            if (_project.CalculationParameters.SectionType != WallSectionType.Rectangular)
            {
                return CircularGraphTypes;
            }
            return RectangularGraphTypes;
        }
    }

    private ObservableCollection<IGraphVisibilityViewModel> RectangularGraphTypes { get; }
    private ObservableCollection<IGraphVisibilityViewModel> CircularGraphTypes { get; }


    /// <summary>
    /// Tells the base whether the envelope results must be rebuilt.
    /// </summary>
    protected override bool _hasChanged
    {
        get
        {
            // With no selected envelope, the value is always true.
            if (_project.Phasage.SelectedEnvelope == null)
            {
                return true;
            }

            // Only rectangular sections check phase results. If any phase of the selected envelope
            // has a null PhaseResult, the value is true. For example, two phases with one missing
            // result give true whatever the envelope's flag says.
            if (_project.CalculationParameters.SectionType == WallSectionType.Rectangular)
            {
                var results = _project.Phasage.GetPhasesForEnvelope(_project.Phasage.SelectedEnvelope)
                    .Select(x => x.PhaseResult).ToList();

                if (results == null || results.Any(x => x == null))
                {
                    return true;
                }
            }

            // Otherwise the selected envelope's own shifted-curve change flag decides.
            return _project.Phasage.SelectedEnvelope.HasChangedShiftedCurves;
        }
    }

    /// <summary>
    /// Matches the message type sent by Notify.
    /// </summary>
    protected override DataChangedType _dataChangedType => DataChangedType.Module1ShiftedCurves;
}
