/*
 * Shows steel-section areas as two graph-or-table views, one longitudinal and one transversal, on
 * top of the phase-envelope base view model. The base supplies envelope results to UpdateCharts
 * and calls Notify and ChangeTableVisibility. The overrides set it to show design data without
 * phases and tie its change flag to the selected envelope. The legend properties read the phasage
 * parameters and wrap them in localized formats.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Phasage;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.Localisation;
using SydeNo.Logging;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using Unity;
using ViewModels.Messages;
using ViewModels.ViewModel.Charts;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.PhaseEnvelope;

namespace ViewModels.ViewModel.SteelSectionsViewModel;

public sealed class SteelSectionsTabViewModel : PhasesEnvelopesBasedViewModel, ISteelSectionsTabViewModel
{
    /// <summary>
    /// Throws unless the default metadata of the designer property is true, which holds only inside
    /// a designer and not at normal run time.
    /// </summary>
    public SteelSectionsTabViewModel() : base(IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
    {
        if (!(bool)DependencyPropertyDescriptor.FromProperty(DesignerProperties.IsInDesignModeProperty, typeof(FrameworkElement)).Metadata.DefaultValue)
        {
            throw new Exception("Design mode only constructor");
        }
        AsLong = ServiceLocator.Current.GetInstance<IGraphWithTableViewModel>();
        AsTrans = ServiceLocator.Current.GetInstance<IGraphWithTableViewModel>();

        GraphTypes = new ObservableCollection<IGraphVisibilityViewModel>();
    }

    [InjectionConstructor]
    public SteelSectionsTabViewModel(IGraphWithTableViewModel asLong, IGraphWithTableViewModel asTrans, IScageFile scageFile) : base(scageFile)
    {
        // The transversal entry is listed before the longitudinal one, and both start with false.
        GraphTypes = new ObservableCollection<IGraphVisibilityViewModel>
        {
            new GraphVisibilityViewModel(scageFile, EnumGraph.Transversal, false),
            new GraphVisibilityViewModel(scageFile, EnumGraph.Longitudinal, false)
        };

        AsLong = asLong;
        // Tooltip labels for the graph axes: area on X and Z on Y.
        AsLong.GraphXTooltipDataLabel = "As,long:";
        AsLong.GraphYTooltipDataLabel = "Z:";
        AsTrans = asTrans;
        AsTrans.GraphXTooltipDataLabel = "As,trans:";
        AsTrans.GraphYTooltipDataLabel = "Z:";
    }

    protected override async Task UpdateCharts(EnvelopeGraphResult results)
    {
        try
        {
            // Built from the currently selected envelope, so the charts always reflect the
            // envelope selected when this runs.
            var helper = new ChartHelper(_project, _project.Phasage.SelectedEnvelope, _projectInfos);

            // The two charts are updated one after the other, longitudinal first.
            await helper.UpdateCharts(AsLong, results, EnumGraph.Longitudinal, false);
            await helper.UpdateCharts(AsTrans, results, EnumGraph.Transversal, false);

            RaisePropertyChanged(() => GraphVisibility);
            RaisePropertyChanged(() => AsLong);
            RaisePropertyChanged(() => AsTrans);
        }
        catch (Exception e)
        {
            // Failures are logged and not rethrown, so a failed update skips the notifications
            // above and leaves the views as they were.
            ServiceLocator.Current.GetInstance<ILoggerService>().Error(e.Message + ": " + e.StackTrace);
        }
    }

    /// <summary>
    /// Permet de notifier tout le programme de modifications faites dans cette classe.
    /// </summary>
    protected override void Notify()
    {
        // Reports a Module1 change with the flag set to true.
        ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1, true));
    }

    public IGraphWithTableViewModel AsLong { get; }
    public IGraphWithTableViewModel AsTrans { get; }
    protected override void ChangeTableVisibility()
    {
        // Switches both views together, so they always show the same mode. The null-conditional
        // calls skip a view or command that is absent.
        if (ShowGraphTable == EnumGraphTable.Graph)
        {
            AsLong?.ShowGraphCommand?.Execute(null);
            AsTrans?.ShowGraphCommand?.Execute(null);
        }
        else
        {
            AsLong?.ShowTableCommand?.Execute(null);
            AsTrans?.ShowTableCommand?.Execute(null);
        }
    }
    public Visibility GraphVisibility => Visibility.Visible;

    protected override bool _showDesignData => true;
    protected override bool _showPhases => false;
    public override ObservableCollection<IGraphVisibilityViewModel> GraphTypes { get; }

    public string LeftLegend
    {
        get
        {
            return _project.Phasage.PhasageParameters.LeftLegendOfGraph;
        }
    }

    public string DLeftLegend
    {
        get
        {
            // The localized format receives LeftLegend as its only argument; string.Format throws
            // FormatException if the format refers to a higher index.
            var format = LocalizationProvider.Get("DLeft_description");
            return string.Format(format, LeftLegend);
        }
    }

    public string RightLegend
    {
        get
        {
            return _project.Phasage.PhasageParameters.RightLegendOfGraph;
        }
    }

    public string DRightLegend
    {
        get
        {
            var format = LocalizationProvider.Get("DRight_description");
            return string.Format(format, RightLegend);
        }
    }

    /// <summary>
    /// Reads the flag of the envelope selected at the moment of the call.
    /// </summary>
    protected override bool _hasChanged => _project.Phasage.SelectedEnvelope.HasChanged;
    protected override DataChangedType _dataChangedType => DataChangedType.Module1;

    /// <summary>
    /// These overrides only forward to the base.
    /// </summary>
    public override void SetDatas(IScageFile scageFile)
    {
        base.SetDatas(scageFile);
    }

    public override void ConnectMessaging()
    {
        base.ConnectMessaging();
    }

    public override void DisconnectMessaging()
    {
        base.DisconnectMessaging();
    }

    public override void Refresh()
    {
        base.Refresh();
    }
}
