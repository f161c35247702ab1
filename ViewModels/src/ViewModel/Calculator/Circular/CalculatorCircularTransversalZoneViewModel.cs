/*
 * Circular transversal zone view model for the calculator. It wraps the zone in an observable
 * model with its own validation, and it turns each change into a DataChangedCalculatorMessage sent
 * through the messenger from the service locator.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using ViewModels.ObservableModels.CircularCage;
using ViewModels.ViewModel.CircularCage;

namespace ViewModels.ViewModel.Calculator.Circular
{
    /// <summary>
    /// View model for the CircularTransversalZone data
    /// </summary>
    public class CalculatorCircularTransversalZoneViewModel : CircularTransversalZoneViewModel, ICalculatorCircularTransversalZoneViewModel
    {
        #region Public Constructors
        public CalculatorCircularTransversalZoneViewModel(ICircularTransversalZone zone, IScageFile context)
            : base(zone, context)
        {
        }

        #endregion Public Constructors

        protected override void CreateObservableZone()
        {
            // The validatable's delegate always answers false. Edits made through the observable
            // zone call back into Notify below.
            _transversalZone = new ObservableCircularTransversalZone(TransversalZone,
                Notify, new Providers.Validation.ModelValidation.CircularCage.ValidatableCircularTransversalZone(TransversalZone,()=>false));
        }
        protected override void Notify()
        {
            CommonServiceLocator.ServiceLocator.Current.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>().Send(new Messages.DataChangedCalculatorMessage());
        }
    }
}
