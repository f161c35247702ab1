/*
 * Longitudinal bar creation wizard for the calculator. It feeds the base wizard the calculator's
 * calculation parameters and the wall distance held in the circular design parameters passed to
 * its constructor.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Wall;
using UnitsNet;
using ViewModels.Shared;
using ViewModels.ViewModel.CircularCage;

namespace ViewModels.ViewModel.Calculator.Circular
{

    /// <summary>
    /// Wizards viewmodel for the creation of CircularLongitudinalBar
    /// </summary>
    public class CalculatorLongitudinalBarWizardViewModel : LongitudinalBarWizardViewModel, ICalculatorLongitudinalBarWizardViewModel
    {
        /// <summary>
        /// Design parameters
        /// </summary>
        protected readonly ICircularDesignParameters _designParameters;
        public CalculatorLongitudinalBarWizardViewModel(IScageFile context, ICircularDesignParameters designParameters) : base(context)
        {
            _designParameters = designParameters;
        }

        #region Overriden methods

        /// <summary>
        /// Read from the calculator on every access, so a replaced parameter set is picked up
        /// without rebuilding the wizard.
        /// </summary>
        protected override ICalculationParameters _calcParameters
        {
            get { return _context.ReinforcedConcreteCalculator.CalculationParameters; }
        }

        /// <summary>
        /// Returns the value held by the design parameters at the moment of the call, so later
        /// edits to the line are seen.
        /// </summary>
        protected override Length GetMinimalDistanceWithWall()
        {
            return _designParameters.MinimalDistanceWithWall;
        }
        #endregion Overriden methods
    }
}
