/*
 * Circular longitudinal bar view model for the calculator. It keeps the base bar behaviour but
 * takes the wall distance and the calculation parameters from the calculator's design parameters,
 * and it reports every change by sending a DataChangedCalculatorMessage. The constructor stores
 * the design parameters, builds a matching creation wizard and then initialises the bar rows. Each
 * row is a CalculatorPositionedBarTypeViewModel that shares the same design parameters and undo
 * root.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Wall;
using System;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.ObservableModels.CircularCage;
using ViewModels.ViewModel.CircularCage;

namespace ViewModels.ViewModel.Calculator.Circular
{
    /// <summary>
    /// View model for the CircularLongitudinalBar data
    /// </summary>
    public class CalculatorCircularLongitudinalBarViewModel : CircularLongitudinalBarViewModel, ICalculatorCircularLongitudinalBarViewModel
    {
        #region Private Fields

        private readonly ICircularDesignParameters _designParameters;

        #endregion Private Fields

        #region Public Constructors
        public CalculatorCircularLongitudinalBarViewModel(ICircularDesignParameters designParameters,ICircularLongitudinalBar longitudinalBar, IScageFile scageFile, Func<ICircularLongitudinalBarViewModel, bool> isSelected)
            : base(longitudinalBar, scageFile, isSelected)
        {
            // Stored before the wizard is built and before InitBars runs, because CreateLine and
            // GetMinimalDistanceWithWall both read this field.
            _designParameters = designParameters;
            CreationWizard = new CalculatorLongitudinalBarWizardViewModel(scageFile, designParameters);
            //Init Bars viewModels
            InitBars();
        }

        #endregion Public Constructors
        protected override void CreateObservableBar()
        {
            // The wall distance is passed as a delegate, so validation reads the design
            // parameters' current value at each check rather than a value captured here. The last
            // delegate always answers false.
            _longitudinalBar = new ObservableCircularLongitudinalBar(LongitudinalBar, Notify, new Providers.Validation.ModelValidation.CircularCage.ValidatableCircularLongitudinalBar(LongitudinalBar, _projectInfos, _context.ReinforcedConcreteCalculator.CalculationParameters, () => _designParameters.MinimalDistanceWithWall, () => false));
        }

        protected override IPositionedBarTypeViewModel CreateLine(IPositionedBarType fromParams)
        {
            // Rows are numbered from one, after the existing rows: with three bars already listed,
            // the new row gets number 4. Copying UndoRootValue keeps the row's edits under the
            // same undo root.
            return new CalculatorPositionedBarTypeViewModel(BarItems.Count + 1,  fromParams, _designParameters,_context) { UndoRootValue = UndoRootValue };
        }
        public override void Notify()
        {
            CommonServiceLocator.ServiceLocator.Current.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>().Send(new DataChangedCalculatorMessage());
        }

        protected override ICalculationParameters _calcParameters
        {
            get { return _context.ReinforcedConcreteCalculator.CalculationParameters; }
        }

        protected override UnitsNet.Length GetMinimalDistanceWithWall()
        {
            return _designParameters.MinimalDistanceWithWall;
        }
    }
}
