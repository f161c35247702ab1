/*
 * Geometry editor that reads and edits the calculator's calculation parameters and announces
 * changes with the calculator message.
 */
using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ViewModels.Messages;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Calculator
{
    public class GeometryEditorCalculatorViewModel :
                 GeometryEditorViewModel, IGeometryEditorCalculatorViewModel
    {
        public GeometryEditorCalculatorViewModel() : base() { }

        [Unity.InjectionConstructor]
        public GeometryEditorCalculatorViewModel(IScageFile scageFile) : base(scageFile)
        { }

        /// <summary>
        /// Re-read from _context on each access, not cached.
        /// </summary>
        protected override ICalculationParameters _parameters => _context.ReinforcedConcreteCalculator.CalculationParameters;

        /// <summary>
        /// Broadcasts DataChangedCalculatorMessage through the messenger from the service locator.
        /// </summary>
        protected override void Notify()
        {
            ServiceLocator.Current.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>().
                Send(new DataChangedCalculatorMessage());
        }
    }
}
