/*
 * A details screen where picking a point on the bending chart builds a rectangular-section design
 * line from the phase results at that level, calculates it and shows the outcome. The picker's
 * SelectLevel callback finds the load results at the picked level and trims the loads by moment
 * sign and bending mode. It then registers the design parameters with the project's calculator,
 * calculates, and adds and selects the new line in Design. Refresh starts a background
 * recalculation of all lines and keeps its task in _dataChanged, which ShowResults awaits before
 * refreshing the picker. Messaging, update and data calls go to the base class first, then to the
 * three child view models.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using Providers.Calculation;
using Providers.Validation.ModelValidation;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.KernelExchange;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SydeNo.Logging;
using SydeNo.ModelUtils;
using Unity;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.ViewModel.Charts;
using ViewModels.ViewModel.Data;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using ViewModels.ViewModel.Shared.Rectangular;


namespace ViewModels.ViewModel.CalculationDetails;

/// <summary>
/// The overridden flags near the end set up the shared base screen: design data and the phases list
/// are hidden, and the phases graph is shown.
/// </summary>
public class CalculationDetailsViewModel : PhasesEnvelopesBasedViewModel, ICalculationDetailsViewModel
{
    /// <summary>
    /// Outside design mode this constructor throws; in design mode the base gets a file and every
    /// child view model is resolved from the service locator.
    /// </summary>
    public CalculationDetailsViewModel() : base(IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
    {
        if (!IsInDesignMode)
            throw new Exception("This contructor is for designer only, user parameterized constructor.");

        Design = ServiceLocator.Current.GetInstance<IRectangularDesignViewModel>();
        CalculatorResultsCardViewModel = ServiceLocator.Current.GetInstance<ICalculationDetailsDesignGraphCardViewModel>();
        GraphicalPickerViewModel = ServiceLocator.Current.GetInstance<IGraphicalPickerViewModel>();
        GraphTypes = new ObservableCollection<IGraphVisibilityViewModel>();
    }

    /// <summary>
    /// The base constructor runs first and supplies _context, which the read-only Design is built
    /// from. DesignLines is emptied so the screen opens with no lines, and Bending is the only
    /// graph type offered.
    /// </summary>
    [InjectionConstructor]
    public CalculationDetailsViewModel(ICalculationDetailsDesignGraphCardViewModel calculatorResultsCardViewModel, IGraphicalPickerViewModel graphicalPicker, IScageFile scageFile) : base(scageFile)
    {
        CalculatorResultsCardViewModel = calculatorResultsCardViewModel;
        Design = new CalculationDetailsDesignViewModel(_context) { IsReadOnly = true };
        Design.DesignLines.Clear();
        GraphicalPickerViewModel = graphicalPicker;
        GraphTypes = new ObservableCollection<IGraphVisibilityViewModel>() { new GraphVisibilityViewModel(scageFile, EnumGraph.Bending, true) };

        // p carries the picked chart coordinates (X is the moment, Y the level), and numEnv
        // indexes the phase list of the selected envelope. Any exception during the pick,
        // including a failed cast or lookup, is logged and the pick adds no line.
        GraphicalPickerViewModel.SelectLevel = (point, p, numEnv) =>
        {
            try
            {
                // Picks on any graph other than Bending are ignored, so the SelectedGraph checks
                // further down are always true and only the option flag decides the branch.
                if (GraphicalPickerViewModel.SelectedGraph != EnumGraph.Bending)
                    return;

                var optionFile = ServiceLocator.Current.GetInstance<IOptionFile>();
                // The chart's Y axis is in metres for the Metric system and in feet
                // otherwise. The picked Y is converted so it can be compared with the stored
                // Length levels.
                Length level = _projectInfos.UnitSystem == EnumUnitSystem.Metric ?
                            Length.FromMeters(p.Y) :
                            Length.FromFeet(p.Y);

                var listPhaseResults = _project.Phasage.GetPhasesForEnvelope(_project.Phasage.SelectedEnvelope).Select(x => x.PhaseResult).ToList();
                // The level match uses a zero absolute tolerance, so the converted Y must equal a
                // stored level exactly. Each load result is cast to the module-1 type to read its
                // level.
                var pointModule1 = (ILoadsSectionResults)listPhaseResults[numEnv].LoadResults.FindFirst(x => ((ILoadsSectionResultsModule1)x).Loads.Level.Equals(level, 0, ComparisonType.Absolute));
                var loads = pointModule1.Loads.Copy();

                // The sign of the picked moment decides which side is kept. The opposite moment is
                // set to zero for both SLS and ULS, so the design line carries only the picked
                // side. These writes go onto a copy, so the phase results keep both sides.
                if (p.X < 0)
                {
                    // Example: for p.X = -50 with the sign option off, MPos is zeroed and the
                    // negative moment is kept. With the option on, the chart's sign is reversed,
                    // so MNeg is zeroed and MPos is kept.
                    if (GraphicalPickerViewModel.SelectedGraph == EnumGraph.Bending && optionFile.ChangeBendingMomentSignConvention)
                    {
                        loads.Sls.MNeg = Torque.Zero;
                        loads.Uls.MNeg = Torque.Zero;
                    }
                    else
                    {
                        loads.Sls.MPos = Torque.Zero;
                        loads.Uls.MPos = Torque.Zero;
                    }
                }
                else if (GraphicalPickerViewModel.SelectedGraph == EnumGraph.Bending && optionFile.ChangeBendingMomentSignConvention)
                {
                    loads.Sls.MPos = Torque.Zero;
                    loads.Uls.MPos = Torque.Zero;
                }
                else
                {
                    loads.Sls.MNeg = Torque.Zero;
                    loads.Uls.MNeg = Torque.Zero;
                }

                var envelope = _project.Phasage.SelectedEnvelope;
                // Crack opening is requested only when the picked point already has SLS crack
                // results asking for it. Equivalent diameters start unset (zero) on both sides.
                var crackInputParameter = new CrackOpeningInputParameters()
                {
                    CrackOpeningRequested = pointModule1.Results.SlsCheck?.CrackResults != null ? pointModule1.Results.SlsCheck.CrackResults.CrackRequested : false,
                    EquivalentDiametersSet = { Left = Length.Zero, Right = Length.Zero }
                };

                // In Simple bending mode every axial force (N, NPos, NNeg) is zeroed for both SLS
                // and ULS, so the design of this line works on moments alone.
                var bendingMode = listPhaseResults[numEnv].Phase.BendingMode;
                if (bendingMode == EnumBendingMode.Simple)
                {
                    loads.Sls.N = Force.Zero;
                    loads.Sls.NPos = Force.Zero;
                    loads.Sls.NNeg = Force.Zero;
                    loads.Uls.N = Force.Zero;
                    loads.Uls.NPos = Force.Zero;
                    loads.Uls.NNeg = Force.Zero;
                }

                // Situations, SLS stress limits and maximum crack widths come from the selected
                // envelope at the picked level. Steel sections come from the picked point, and
                // steel positions come from the phasage parameters.
                var designParameters = new RectangularDesignParameters()
                {
                    BendingMode = bendingMode,
                    UlsSituation = envelope.UlsSituation,
                    SlsSituation = envelope.SlsSituation,
                    CrackOpeningInputParameters = crackInputParameter,
                    SlsSigmaLeft = envelope.GetSigmaSls(level, EnumSide.Left),
                    SlsSigmaRight = envelope.GetSigmaSls(level, EnumSide.Right),
                    WkMaxLeft = envelope.GetWkMax(level, EnumSide.Left),
                    WkMaxRight = envelope.GetWkMax(level, EnumSide.Right),
                    LoadSection = loads,
                    PracticalSteelSectionsSet = pointModule1.PracticalSteelSections,
                    SteelPositionModule1 = new SteelPositions()
                    {
                        Dbottom = _project.Phasage.PhasageParameters.Dbottom,
                        Dtop = _project.Phasage.PhasageParameters.Dtop
                    }
                };

                // The current line count is passed before the line is added, so it equals the
                // index the line takes at the Add below. The change callback recalculates all
                // lines in the background; that task is neither awaited nor stored in
                // _dataChanged.
                var Module1DesignViewModel = new CalculationDetailsLineDesignViewModel(Design.DesignLines.Count, _context, _calculator.CalculationParameters.RectangularSectionGeometry, designParameters, () =>
                {
                    _ = Task.Run(() => OnDataChanged());
                })
                { Level = { Value = pointModule1.Loads.Level } };

                // Once stored with the calculator's parameter sets, UpdataCrossSectionProperties
                // also copies the envelope situations onto this set.
                _calculator.DesignParameters.Add(designParameters);

                // Only this first calculation of a new line passes true for DefaultCalculation;
                // recalculations from OnDataChanged use the default false.
                Calculate(Module1DesignViewModel, true);

                // The line is added and selected only after it has been calculated, so it appears
                // with its results already set.
                Design.DesignLines.Add(Module1DesignViewModel);
                Design.SelectedLineDesignViewModel = Module1DesignViewModel;
                GraphicalPickerViewModel.UpdateAnnotations();
            }
            catch (Exception e)
            {
                ServiceLocator.Current.GetInstance<ILoggerService>().Error(e.Message + ": " + e.StackTrace);
            }
        };
    }

    /// <summary>
    /// Invalid parameters set Results to null, so old results are not shown for bad input. A valid
    /// line is calculated on its own as a one-item list, and the first result is taken. If the
    /// provider returns no results, the previous Results are kept.
    /// </summary>
    private void Calculate(IRectangularLineDesignViewModel lineDesignViewModel, bool defaultCalculation = false)
    {
        var calc_provider = ServiceLocator.Current.GetInstance<IScageCalculationProvider>();

        var designParametersValidationResult = new ValidatableRectangularDesignParameters(lineDesignViewModel.DesignParameters, _project.CalculationParameters.RectangularSectionGeometry);
        if (!designParametersValidationResult.Validate())
        {
            lineDesignViewModel.Results = null;
            return;
        }

        var input = new DesignCalculationInput()
        {
            Envelope = _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.SelectedEnvelope,
            DesignParameters = new List<IRectangularDesignParameters>() { lineDesignViewModel.DesignParameters },
            Geometry = _project.CalculationParameters.RectangularSectionGeometry,
            WallMaterial = _project.WallMaterial,
            DefaultCalculation = defaultCalculation
        };
        var results = calc_provider.CalculateDesignLines(input);

        if (results.Count > 0)
            lineDesignViewModel.Results = results[0];
    }

    /// <summary>
    /// Reads the top and bottom steel depths from the line's current values.
    /// </summary>
    private ISteelPositions GetSteelPositionFromLineDesign(IRectangularLineDesignViewModel lineDesign) => new SteelPositions()
    {
        Dtop = lineDesign.Dtop.Value,
        Dbottom = lineDesign.Dbottom.Value
    };

    /// <summary>
    /// Wraps the line's left and right steel areas as separate sections.
    /// </summary>
    private ISteelSectionsSet GetSteelSectionsSetFromLineDesign(IRectangularLineDesignViewModel lineDesign) => new SteelSectionsSet()
    {
        AsLeft = new SteelSection() { Section = lineDesign.AsLeft.Value },
        AsRight = new SteelSection() { Section = lineDesign.AsRight.Value },
    };

    private ITorsor GetUlsTorsorFromLineDesign(IRectangularLineDesignViewModel lineDesign) => GetNewTorsorFromLineDesign(lineDesign, EnumSlsUls.Uls);
    private ITorsor GetSlsTorsorFromLineDesign(IRectangularLineDesignViewModel lineDesign) => GetNewTorsorFromLineDesign(lineDesign, EnumSlsUls.Sls);

    /// <summary>
    /// Each signed value is split by sign: for MUls = -30 kN·m, MNeg = -30 and MPos = 0, and a
    /// value of exactly zero goes to the Pos side. The SLS case sets no shear fields, so they keep
    /// the new Torsor's defaults.
    /// </summary>
    private ITorsor GetNewTorsorFromLineDesign(IRectangularLineDesignViewModel lineDesign, EnumSlsUls combination)
    {
        var others = new Torsor();

        switch (combination)
        {
            case EnumSlsUls.Uls:
                others.MNeg = lineDesign.MUls.Value.KilonewtonMeters < 0 ? lineDesign.MUls.Value : Torque.Zero;
                others.MPos = lineDesign.MUls.Value.KilonewtonMeters >= 0 ? lineDesign.MUls.Value : Torque.Zero;
                others.N = lineDesign.NUls.Value;
                others.NNeg = lineDesign.NUls.Value.Kilonewtons < 0 ? lineDesign.NUls.Value : Force.Zero;
                others.NPos = lineDesign.NUls.Value.Kilonewtons >= 0 ? lineDesign.NUls.Value : Force.Zero;
                others.V = lineDesign.VUls.Value;
                others.VNeg = lineDesign.VUls.Value.Kilonewtons < 0 ? lineDesign.VUls.Value : Force.Zero;
                others.VPos = lineDesign.VUls.Value.Kilonewtons >= 0 ? lineDesign.VUls.Value : Force.Zero;
                break;
            case EnumSlsUls.Sls:
                others.MNeg = lineDesign.MSls.Value.KilonewtonMeters < 0 ? lineDesign.MSls.Value : Torque.Zero;
                others.MPos = lineDesign.MSls.Value.KilonewtonMeters >= 0 ? lineDesign.MSls.Value : Torque.Zero;
                others.N = lineDesign.NSls.Value;
                others.NNeg = lineDesign.NSls.Value.Kilonewtons < 0 ? lineDesign.NSls.Value : Force.Zero;
                others.NPos = lineDesign.NSls.Value.Kilonewtons >= 0 ? lineDesign.NSls.Value : Force.Zero;
                break;
        }

        return others;
    }

    /// <summary>
    /// The message type matches _dataChangedType, so listeners of shifted-curve changes are told.
    /// </summary>
    protected override void Notify() => ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1ShiftedCurves, true));

    public IGraphicalPickerViewModel GraphicalPickerViewModel { get; }
    public ICalculationDetailsDesignGraphCardViewModel CalculatorResultsCardViewModel { get; }
    public IRectangularDesignViewModel Design { get; }

    /// <summary>
    /// The picker holds the SLS/ULS choice, and this view model only forwards it.
    /// </summary>
    public override EnumSlsUls ShowElsElu { get => GraphicalPickerViewModel.ShowElsElu; set => GraphicalPickerViewModel.ShowElsElu = value; }
    /// <summary>
    /// Resolved on every access through the current case, so calls always reach the calculator of
    /// whichever case is current.
    /// </summary>
    private IReinforcedConcreteCalculator _calculator
    {
        get
        {
            return _context.ProjectCaseManager.CurrentCase.ScageProject.CrossSectionsCalculator;
        }
    }

    /// <summary>
    /// Both data-change and selection-change messages lead to a full Refresh. The children are
    /// connected after the base so they get their own registrations.
    /// </summary>
    public override void ConnectMessaging()
    {
        base.ConnectMessaging();
        ServiceLocator.Current.GetInstance<IMessenger>().Register<DataChangedCalculationDetailsMessage>(this, (x) =>
        {
            Refresh();
        }, false);
        ServiceLocator.Current.GetInstance<IMessenger>().Register<SelectionChangedMessage>(this, (n) =>
        {
            Refresh();
        }, false);
        GraphicalPickerViewModel.ConnectMessaging();
        CalculatorResultsCardViewModel.ConnectMessaging();
        Design.ConnectMessaging();
    }

    public override void Update()
    {
        base.Update();

        CalculatorResultsCardViewModel.Update();
        GraphicalPickerViewModel.Update();
        Design.Update();
    }

    /// <summary>
    /// OnDataChanged is started and not awaited, so the sub-view refreshes below may run before the
    /// recalculation finishes; ShowResults waits for it.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        _dataChanged = Task.Run(() => OnDataChanged());
        CalculatorResultsCardViewModel.Refresh();
        GraphicalPickerViewModel.Refresh();
        Design.Refresh();
        RaisePropertyChanged(nameof(Design));
    }

    /// <summary>
    /// Recalculates every line, then shows details for the selected line. With no selection, it
    /// hides the details and clears the five result charts and the calculation view.
    /// </summary>
    public async Task OnDataChanged()
    {
        try
        {
            foreach (var designViewModel in Design.DesignLines)
            {
                Calculate(designViewModel);
            }

            if (Design.SelectedLineDesignViewModel != null)
            {
                CalculatorResultsCardViewModel.ShowDetails = true;

                // An invalid selected line returns here, so the result card is not refreshed and
                // the picker annotations below stay as they were.
                if (!Design.SelectedLineDesignViewModel.ValidatableLineDesign.IsValid)
                    return;

                CalculatorResultsCardViewModel.Refresh(
                        Design.SelectedLineDesignViewModel.Results,
                        _project.CalculationParameters,
                        Design.SelectedLineDesignViewModel.DesignParameters);
            }
            else
            {
                CalculatorResultsCardViewModel.ShowDetails = false;
                // The charts are reset one after another, each awaited before the next.
                await ChartHelper.ResetGraph(CalculatorResultsCardViewModel.StrainChart);
                await ChartHelper.ResetGraph(CalculatorResultsCardViewModel.AsideDrawSls);
                await ChartHelper.ResetGraph(CalculatorResultsCardViewModel.AsideDrawUls);
                await ChartHelper.ResetGraph(CalculatorResultsCardViewModel.StrainChartSls);
                await ChartHelper.ResetGraph(CalculatorResultsCardViewModel.StrainChartUls);
                CalculatorResultsCardViewModel.ReinforcedConcreteCalcViewModel.Refresh(null, _context, null, false);
            }



            GraphicalPickerViewModel.UpdateAnnotations();
        }
        catch (Exception e)
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Error(e.Message + ": " + e.StackTrace);
        }
    }

    public override void DisconnectMessaging()
    {
        base.DisconnectMessaging();
        GraphicalPickerViewModel.DisconnectMessaging();
        CalculatorResultsCardViewModel.DisconnectMessaging();
        Design.DisconnectMessaging();
    }

    /// <summary>
    /// Envelope situations are copied onto the design parameters before the children receive the
    /// data. The picker is given Design, the same object whose lines the pick callback fills.
    /// </summary>
    public override void SetDatas(IScageFile scageFile)
    {
        base.SetDatas(scageFile);

        UpdataCrossSectionProperties(_project);
        
        Design.SetDatas(_context, false);
        CalculatorResultsCardViewModel.SetDatas(scageFile);
        CalculatorResultsCardViewModel.IsDetailsExpanded = true;

        GraphicalPickerViewModel.SetDatas(scageFile, Design);
    }

    /// <summary>
    /// Situations are assigned by reference from the selected envelope to each parameter set of the
    /// project's calculator.
    /// </summary>
    private void UpdataCrossSectionProperties(IScageProject project)
    {
        // With no envelopes the existing situations are kept. Otherwise the SLS and ULS situations
        // of the selected envelope are copied onto every design parameter set.
        if (project.Phasage.Envelopes.Count ==0)
            return;

        var envelope = project.Phasage.SelectedEnvelope;
        foreach (var para in project.CrossSectionsCalculator.DesignParameters)
        {
            para.SlsSituation = envelope.SlsSituation;
            para.UlsSituation = envelope.UlsSituation;
        }
    }


    protected override bool _showDesignData => false;

    protected override bool _showPhasesGraph => true;

    protected override bool _showPhases => false;

    public override ObservableCollection<IGraphVisibilityViewModel> GraphTypes { get; }

    /// <summary>
    /// True when the selected envelope reports a change, either in its shifted curves or in
    /// general.
    /// </summary>
    protected override bool _hasChanged => _project.Phasage.SelectedEnvelope.HasChangedShiftedCurves
            || _project.Phasage.SelectedEnvelope.HasChanged;

    protected override DataChangedType _dataChangedType => DataChangedType.Module1ShiftedCurves;

    protected override void ChangeTableVisibility()
    {
    }

    /// <summary>
    /// Starts as a completed task, so ShowResults does not wait when called before any Refresh.
    /// </summary>
    private Task _dataChanged = Task.CompletedTask;

    public override async Task ShowResults()
    {
        await base.ShowResults();
        // Waiting here ensures the picker refresh sees line results from the last Refresh
        // recalculation.
        await _dataChanged;

        GraphicalPickerViewModel.Refresh();
    }
    /// <summary>
    /// Chart update errors are logged and not rethrown, so a failing chart does not stop the
    /// caller.
    /// </summary>
    protected override async Task UpdateCharts(EnvelopeGraphResult results)
    {
        try
        {
            await GraphicalPickerViewModel.UpdateCharts(results);
        }
        catch (Exception e)
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Error(e.Message + ": " + e.StackTrace);
        }
    }
}
