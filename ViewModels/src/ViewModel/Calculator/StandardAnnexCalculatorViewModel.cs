/*
 * Standard annex selector bound to the calculator's wall material, raising the calculator change
 * message on edits.
 */
using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Wall;
using ViewModels.Messages;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Calculator
{
    public class StandardAnnexCalculatorViewModel : StandardAnnexViewModel, IStandardAnnexCalculatorViewModel
    {
        public StandardAnnexCalculatorViewModel(IScageFile scageFile) : base(scageFile)
        {
        }

        /// <summary>
        /// Read through _context on each access, so it follows the calculator's current material.
        /// </summary>
        protected override IWallMaterial _wallMaterial => _context.ReinforcedConcreteCalculator.WallMaterial;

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
