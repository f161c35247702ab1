/*
 * Positioned bar row view model for the calculator. It validates the bar against the project
 * infos, the calculator's calculation parameters and the design parameters' wall distance, and it
 * reports each edit as a DataChangedCalculatorMessage.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Wall;
using Providers.Validation.ModelValidation.CircularCage;
using ViewModels.Messages;
using ViewModels.ObservableModels.CircularCage;
using ViewModels.ViewModel.CircularCage;

namespace ViewModels.ViewModel.Calculator.Circular
{

    public class CalculatorPositionedBarTypeViewModel : PositionedBarTypeViewModel, ICalculatorPositionedBarTypeViewModel
    {
        private ICircularDesignParameters _designParameters;

        public CalculatorPositionedBarTypeViewModel(int lineNb,IPositionedBarType bar, 
            ICircularDesignParameters designParameters, IScageFile context)
            : base(lineNb, bar, context)
        {
            _designParameters = designParameters;
            // Assigned after the design parameters are stored, because GetValidatable's
            // wall-distance delegate reads that field and the observable model may validate
            // through it.
            _bar = new ObservablePositionedBarType(bar, this.Notify, GetValidatable());
        }

        protected override IValidatablePositionedBarType GetValidatable()
        {
            // Validation wraps _modelBar and reads the wall distance through a delegate at each
            // check, so it follows later changes to the design parameters.
            return new Providers.Validation.ModelValidation.CircularCage.ValidatablePositionedBarType(_modelBar, 
                _context.ProjectInfos, _context.ReinforcedConcreteCalculator.CalculationParameters,() => _designParameters.MinimalDistanceWithWall);
        }
        protected override void Notify()
        {
            CommonServiceLocator.ServiceLocator.Current.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>().Send(new DataChangedCalculatorMessage());
        }
    }
}
