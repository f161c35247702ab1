/*
 * Builds the concrete calculator screen out of child cards (geometry, annex, concrete, steel,
 * partial factors, stress curves, results, rectangular and circular design), arranges them with
 * the base layout container, and forwards the lifecycle calls SetDatas, Update, Refresh and the
 * messaging hooks to them. The calculator and project data are read through the base class's
 * _context, which SetDatas also hands to each card. A selection message reruns only the
 * calculation, while a data-change message runs a full Refresh. The calculation path depends on
 * the section type: rectangular design lines or the selected circular line are validated, sent to
 * IScageCalculationProvider, and the results are written back into the design view models and
 * charts.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using Providers.Calculation;
using Providers.Files;
using Providers.Validation.ModelValidation;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.KernelExchange;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Wall;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.Logging;
using SydeNo.Validation;
using SydeNo.ViewModels;
using ViewModels.Messages;
using ViewModels.ViewModel.Calculator.Circular;
using ViewModels.ViewModel.Calculator.Rectangular;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Charts;
using ViewModels.ViewModel.Data;
using ViewModels.ViewModel.Materials;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.Rectangular;
using Unity;

#endregion

namespace ViewModels.ViewModel.Calculator
{
  public class ConcreteCalculatorViewModel : LayoutContainerViewModel, IConcreteCalculatorViewModel
  {
    public IGeometryEditorCalculatorViewModel GeometryViewModel { get; }
    public IStandardAnnexCalculatorViewModel StandardAnnexViewModel { get; }
    public IPartialFactorCalculatorViewModel PartialFactors { get; }
    public IConcreteEditorCalculatorViewModel ConcreteEditor { get; }
    public ISteelEditorCalculatorViewModel SteelEditor { get; }


    public IStressesCurvesViewModel StressesCharts { get; }
    public ICalculatorDesignGraphCardViewModel CalculatorResultsCardViewModel { get; }
    public ICalculatorRectangularDesignViewModel Design { get; }
    public ICalculatorCircularDesignViewModel CircularDesign { get; }

    /// <summary>
    /// Expression-bodied, so both are re-read from _context on every access and follow whatever
    /// context the base currently holds.
    /// </summary>
    private IReinforcedConcreteCalculator _calculator => _context.ReinforcedConcreteCalculator;
    private IProjectInfos _projectInfos => _context.ProjectInfos;

    public object UndoRootValue { get; set; }

    /// <summary>
    /// Constructor for the XAML designer: the base receives a file from the service locator only in
    /// design mode, and each card is resolved from the locator instead of being passed in.
    /// </summary>
    public ConcreteCalculatorViewModel() : base(IsInDesignModeStatic
      ? CommonServiceLocator.ServiceLocator.Current.GetInstance<IScageFile>()
      : null)
    {
      // Outside design mode the base was given null, so construction is refused here.
      if (!IsInDesignMode)
        throw new Exception("This contructor is for designer only, user parameterized constructor.");

      PartialFactors = CommonServiceLocator
                       .ServiceLocator.Current
                       .GetInstance<IPartialFactorCalculatorViewModel>();
      ConcreteEditor = CommonServiceLocator
                                     .ServiceLocator.Current
                                     .GetInstance<IConcreteEditorCalculatorViewModel>();
      SteelEditor = CommonServiceLocator
                                   .ServiceLocator.Current
                                   .GetInstance<ISteelEditorCalculatorViewModel>();
      StandardAnnexViewModel = CommonServiceLocator
                                   .ServiceLocator.Current
                                   .GetInstance<IStandardAnnexCalculatorViewModel>();
      StressesCharts = CommonServiceLocator
                       .ServiceLocator.Current
                       .GetInstance<IStressesCurvesViewModel>();

      Design = ServiceLocator.Current.GetInstance<ICalculatorRectangularDesignViewModel>();

      GeometryViewModel = CommonServiceLocator
                          .ServiceLocator.Current
                          .GetInstance<IGeometryEditorCalculatorViewModel>();

      // Cards are registered with InitializeLayoutWith before RestoreLayout, so the saved
      // arrangement is applied to cards that already exist.
      var cards = new List<ICard>
      {
        GeometryViewModel,
        StandardAnnexViewModel,
        ConcreteEditor,
        SteelEditor,
        PartialFactors,
        StressesCharts,
        CalculatorResultsCardViewModel,
        Design
      };

      InitializeLayoutWith(cards);
      RestoreLayout(Options.CalculatorLayout);
    }

    /// <summary>
    /// Unity uses this constructor when it resolves the view model, injecting every card and the
    /// open file.
    /// </summary>
    [InjectionConstructor]
    public ConcreteCalculatorViewModel(
      IPartialFactorCalculatorViewModel partialFactors,
      IConcreteEditorCalculatorViewModel concreteEditor,
      ISteelEditorCalculatorViewModel steelEditor,
      IStressesCurvesViewModel stressesCharts,
      ICalculatorDesignGraphCardViewModel resultCardViewModel,
      ICalculatorRectangularDesignViewModel designViewModel, 
      ICalculatorCircularDesignViewModel circularDesign,
      IStandardAnnexCalculatorViewModel standardAnnexViewModel,
      IGeometryEditorCalculatorViewModel geometryViewModel,
      IScageFile scageFile) :
      base(scageFile)
    {
      PartialFactors = partialFactors;
      ConcreteEditor = concreteEditor;
      SteelEditor = steelEditor;
      StressesCharts = stressesCharts;
      StandardAnnexViewModel = standardAnnexViewModel;
      Design = designViewModel;
      CircularDesign = circularDesign;
      CalculatorResultsCardViewModel = resultCardViewModel;
      GeometryViewModel = geometryViewModel;

      // Both the rectangular and the circular design cards are registered whatever the section
      // type; IsRectangular decides which one the calculation feeds.
      var cards = new List<ICard>
      {
        GeometryViewModel,
        StandardAnnexViewModel,
        ConcreteEditor,
        SteelEditor,
        PartialFactors,
        StressesCharts,
        CalculatorResultsCardViewModel,
        Design,
        CircularDesign,
      };

      InitializeLayoutWith(cards);
      RestoreLayout(Options.CalculatorLayout);
    }

    public override void ConnectMessaging()
    {
      base.ConnectMessaging();

      // A selection change reruns only the calculation on a worker thread, without refreshing the
      // other cards.
      ServiceLocator.Current.GetInstance<IMessenger>()
                    .Register<SelectionChangedMessage>(this,
                                                       async n => { await SelectionChanged(); });

      // A data change goes through Refresh, which raises IsRectangular, restarts the calculation
      // and refreshes every card.
      ServiceLocator.Current.GetInstance<IMessenger>()
                    .Register<DataChangedCalculatorMessage>(this, msg =>
                    {
                      Refresh();
                    });

      GeometryViewModel.ConnectMessaging();
      StandardAnnexViewModel.ConnectMessaging();
      ConcreteEditor.ConnectMessaging();
      SteelEditor.ConnectMessaging();
      PartialFactors.ConnectMessaging();
      CalculatorResultsCardViewModel.ConnectMessaging();
    }

    /// <summary>
    /// RefreshCalculation is async void, so the task awaited here ends when RefreshCalculation
    /// reaches its first await, not when the calculation has finished.
    /// </summary>
    private async Task SelectionChanged()
    {
      await Task.Run(() => { RefreshCalculation(); });
    }

    /// <summary>
    /// Computed from the current calculation parameters, with no backing field; any section type
    /// other than Rectangular takes the circular path.
    /// </summary>
    public bool IsRectangular
    {
      get { return _calculator.CalculationParameters.SectionType == WallSectionType.Rectangular; }
    }

    /// <summary>
    /// Both branches run on the thread pool, and each branch catches and logs its own exceptions.
    /// </summary>
    private async void RefreshCalculation()
    {
      if (IsRectangular)
      {
        await Task.Run(() => RefreshRectangularCalculation());
      }
      else
      {
        await Task.Run(() => RefreshCircularCalculation());
      }
    }

    /// <summary>
    /// Recalculates only the selected circular design line. When nothing is selected, it returns
    /// without touching the cards. A load takes part only if its own validator passes. For example,
    /// with loads A, B and C where only B fails, A and C are sent. If the calculator or the design
    /// fails validation, or no load is valid, the results already shown are cleared, and only when
    /// at least one load was valid.
    /// </summary>
    private async Task RefreshCircularCalculation()
    {
      try
      {
        if (CircularDesign.SelectedLineDesignViewModel == null) return;
        var provider = CommonServiceLocator.ServiceLocator.Current.GetInstance<IScageCalculationProvider>();
        bool calculatorIsValidated = new ValidatableCalculator(_calculator, _projectInfos).Validate();

        var design = CircularDesign.SelectedLineDesignViewModel.DesignParameters;
        var designValidator =
          new ValidatableCircularDesignParameters(design, _calculator,
                                                  _calculator.CalculationParameters.CircularSectionGeometry,
                                                  _projectInfos,
                                                  false);

        var loadList = design.Loads.Where(x =>
        {
          var validator = new ValidatableCircularLoadSection(x);
          if (!validator.Validate()) return false;
          return true;
        }).ToList();

        var designIsValidated = designValidator.Validate();

        if (!calculatorIsValidated || !designIsValidated || loadList.Count == 0)
        {
          if (loadList.Count > 0)
          {
            foreach (var loadItem in CircularDesign.SelectedLineDesignViewModel.Loads)
            {
              loadItem.Result = null;
              loadItem.Refresh();
            }
            CircularDesign.Refresh();
          }
          return;
        }
        // The input is built on a copy whose Loads is set to the filtered list, so the provider
        // sees only valid loads while the design's own Loads list is not reassigned.
        var designCopy = design.Copy();
        designCopy.Loads = loadList;

        CircularDesignCalculationInput input = new CircularDesignCalculationInput()
        {
          CircularDesignParameter = designCopy,
          Geometry = _calculator.CalculationParameters.CircularSectionGeometry,
          WallMaterial = _calculator.WallMaterial

        };

        // A null result list aborts here, leaving the previous results on the cards and skipping
        // the final CircularDesign.Refresh.
        List<ICircularLoadSectionResult> resultList = await Task.Run(() => provider.CalculateCircularLineDesign(input));
        if (resultList == null) return;

        // Every card's LoadsSectionResult is cleared first, so any load left without a matching
        // result stays null.
        foreach (var loadItem in CircularDesign.SelectedLineDesignViewModel.Loads)
        {
          loadItem.LoadsSectionResult = null;
        }

        // Results are paired with the filtered loads by position, with j walking resultList. For
        // example, with loadList [A, C] and results [rA, rC], A gets rA and C gets rC, and the
        // next pass stops because j has reached 2. Each result is given to every card whose
        // LoadsSection is that load.
        int j = 0;
        for (int index = 0; index < design.Loads.Count; index++)
        {
          if (j >= resultList.Count) break;
          if (design.Loads.Contains(loadList[index]))
          {
            resultList[j].Loads =  loadList[index];
            foreach (var cardLoad in  CircularDesign.SelectedLineDesignViewModel.Loads)
            {
              if (cardLoad.LoadsSection == loadList[index])
              {
                cardLoad.LoadsSectionResult = resultList[j];
              }
            }
            j++;
          }
        }

        foreach (var loadItem in  CircularDesign.SelectedLineDesignViewModel.Loads)
        {
          loadItem.ResetResult();
        }
      }
      catch (Exception ex)
      {
        ServiceLocator.Current.GetInstance<ILoggerService>().Error(ex.Message + ": " + ex.StackTrace);
      }

      CircularDesign.Refresh();
    }

    /// <summary>
    /// Recalculates every rectangular design line in one provider call, then updates the charts for
    /// the selected line. Lines are filtered by validating their parameters against the current
    /// rectangular geometry. Results come back in the same order as the valid lines. For example,
    /// with L1 valid, L2 invalid and L3 valid, results [r1, r3] give L1 r1, L2 null and L3 r3.
    /// </summary>
    private async Task RefreshRectangularCalculation()
    {
      try
      {
        // The provider is called synchronously here, because RefreshCalculation already runs this
        // method through Task.Run.
        var provider = CommonServiceLocator.ServiceLocator.Current.GetInstance<IScageCalculationProvider>();
        bool envelopeIsValidated = new ValidatableCalculator(_calculator, _projectInfos).Validate();
        // A separate list keeps the indexes used for mapping results stable even if
        // Design.DesignLines changes during the call.
        var designLinesList = new List<IRectangularLineDesignViewModel>(Design.DesignLines);
        var designs = designLinesList.Where(x =>
        {
          var validator =
            new ValidatableRectangularDesignParameters(x.DesignParameters,
                                                       _calculator.CalculationParameters.RectangularSectionGeometry);
          if (!validator.Validate()) return false;
          return true;
        }).Select(x => x.DesignParameters).ToList();

        // Only the design parameters that passed validation are sent; Envelope is left null and
        // DefaultCalculation false.
        DesignCalculationInput designCalculationInput = new DesignCalculationInput()
        {
          Envelope = null,
          DesignParameters = designs,
          Geometry = _calculator.CalculationParameters.RectangularSectionGeometry,
          WallMaterial = _calculator.WallMaterial,
          DefaultCalculation = false
        };

        List<ISectionResults> resultList = provider.CalculateDesignLines(designCalculationInput);

        if (resultList == null) return;
        int j = 0;
        for (int index = 0; index < designLinesList.Count; index++)
        {
          if (j > resultList.Count) break;
          if (!designs.Contains(designLinesList[index].DesignParameters))
          {
            designLinesList[index].Results = null;
          }
          else
          {
            designLinesList[index].Results = resultList[j];
            j++;
          }
        }

        // The selected line is validated again on its own. When there is no selection, or the
        // calculator or the selected line is invalid, all five result graphs are reset, the
        // reinforced concrete view is refreshed with nulls, the stress annotations are replaced by
        // empty collections and the details are hidden.
        var designIsValidated = Design.SelectedLineDesignViewModel != null && new ValidatableRectangularDesignParameters(Design.SelectedLineDesignViewModel.DesignParameters, _calculator.CalculationParameters.RectangularSectionGeometry).Validate();
        if (Design.SelectedLineDesignViewModel == null || !envelopeIsValidated || !designIsValidated)
        {
          await ChartHelper.ResetGraph(CalculatorResultsCardViewModel.StrainChart);
          await ChartHelper.ResetGraph(CalculatorResultsCardViewModel.AsideDrawSls);
          await ChartHelper.ResetGraph(CalculatorResultsCardViewModel.AsideDrawUls);
          await ChartHelper.ResetGraph(CalculatorResultsCardViewModel.StrainChartSls);
          await ChartHelper.ResetGraph(CalculatorResultsCardViewModel.StrainChartUls);

          CalculatorResultsCardViewModel.ReinforcedConcreteCalcViewModel.Refresh(null, _context, null, true);

          StressesCharts.ConcreteCurve.AnnotationsCollection = new AnnotationsCollection();
          StressesCharts.SteelCurve.AnnotationsCollection = new AnnotationsCollection();
          StressesCharts.Update();

          CalculatorResultsCardViewModel.ShowDetails = false;
          return;
        }

        // The sign of the selected line's ULS moment picks which flexural result annotates the
        // stress curves. For example, −12 kN·m takes the NegativeFlexural branch, while zero or
        // any positive value takes PositiveFlexural.
        ISectionResults result = Design.SelectedLineDesignViewModel.Results;
        // pour le graphe de contrainte
        if (Design.SelectedLineDesignViewModel.MUls.Value.KilonewtonMeters < 0d)
        {
          StressesCharts.AddConcreteAnnotation(result.Design.Uls.NegativeFlexural.EpsilonConcreteMax, Design.SelectedLineDesignViewModel.UlsSituation);
          StressesCharts.AddSteelAnnotation(result.Design.Uls.NegativeFlexural.As2Needed, result.Design.Uls.NegativeFlexural.EpsilonS1,result.Design.Uls.NegativeFlexural.EpsilonS2u, Design.SelectedLineDesignViewModel.UlsSituation);

        }
        else
        {
          StressesCharts.AddConcreteAnnotation(result.Design.Uls.PositiveFlexural.EpsilonConcreteMax, Design.SelectedLineDesignViewModel.UlsSituation);
          StressesCharts.AddSteelAnnotation(result.Design.Uls.PositiveFlexural.As2Needed, result.Design.Uls.PositiveFlexural.EpsilonS1, result.Design.Uls.PositiveFlexural.EpsilonS2u, Design.SelectedLineDesignViewModel.UlsSituation);
        }

        // The stress charts are redrawn with the new annotations before the results card receives
        // the result, the calculation parameters and the selected design parameters.
        StressesCharts.Update();
        CalculatorResultsCardViewModel.Refresh(result, _calculator.CalculationParameters, Design.SelectedLineDesignViewModel.DesignParameters); 

      }
      catch (Exception ex)
      {
        ServiceLocator.Current.GetInstance<ILoggerService>().Error(ex.Message + ": " + ex.StackTrace);
      }
    }

    /// <summary>
    /// The base update runs first, followed by each listed card in turn.
    /// </summary>
    public override void Update()
    {
      base.Update();
      GeometryViewModel.Update();
      StandardAnnexViewModel.Update();
      SteelEditor.Update();
      ConcreteEditor.Update();
      PartialFactors.Update();
      StressesCharts.Update();
      Design.Update();
      CircularDesign.Update();
    }

    /// <summary>
    /// IsRectangular has no setter, so its change is raised by hand here. RefreshCalculation is
    /// started without waiting, so the card refreshes below run while the calculation is still on
    /// the thread pool, and its results arrive later.
    /// </summary>
    public override void Refresh()
    {
      base.Refresh();
      RaisePropertyChanged("IsRectangular");
      RefreshCalculation();
      GeometryViewModel.Refresh();
      StandardAnnexViewModel.Refresh();
      SteelEditor.Refresh();
      ConcreteEditor.Refresh();
      PartialFactors.Refresh();
      StressesCharts.Refresh();
      CalculatorResultsCardViewModel.Refresh();
      Design.Refresh();
      CircularDesign.Refresh();
    }

    public override void DisconnectMessaging()
    {
      base.DisconnectMessaging();
      GeometryViewModel.DisconnectMessaging();
      StandardAnnexViewModel.DisconnectMessaging();
      ConcreteEditor.DisconnectMessaging();
      SteelEditor.DisconnectMessaging();
      PartialFactors.DisconnectMessaging();
      CalculatorResultsCardViewModel.DisconnectMessaging();
      Design.DisconnectMessaging();
      CircularDesign.DisconnectMessaging();
    }

    /// <summary>
    /// base.SetDatas runs first, and the calls after it pass _context and _calculator.WallMaterial,
    /// so each card receives the state the base call leaves.
    /// </summary>
    public override void SetDatas(IScageFile scageFile)
    {
      base.SetDatas(scageFile);
      CalculatorResultsCardViewModel.SetDatas(_context);
      GeometryViewModel.SetDatas(_context);
      StandardAnnexViewModel.SetDatas(_context);
      SteelEditor.SetDatas(_context);
      ConcreteEditor.SetDatas(_context);
      PartialFactors.SetDatas(_context);
      StressesCharts.SetDatas(_calculator.WallMaterial, _context);
      // The design card is made editable before it receives the data.
      Design.IsReadOnly = false;
      Design.SetDatas(_context, true);
      CircularDesign.SetDatas(_context, true);
    }

    /// <summary>
    /// Stores the current layout in Options.CalculatorLayout, the value both constructors restore,
    /// then serializes the options file to Options.DestPath so that the layout persists.
    /// </summary>
    protected override void SaveLayout()
    {
      Options.CalculatorLayout = GetLayout();
      Options.GetSerializerProxy().Serialize<ISerializerProxy<IOptionFile>, IOptionFile>(Options.DestPath);
    }
  }
}
