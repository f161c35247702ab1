/*
 * Steel editor bound to the steel of the calculator's wall material, raising the calculator change
 * message on edits.
 */
using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using SydeNo.Localisation;
using SydeNo.ViewModels;
using Unity;
using ViewModels.Messages;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Calculator
{
    public class SteelEditorCalculatorViewModel :
                 SteelEditorViewModel, ISteelEditorCalculatorViewModel
    {
        public SteelEditorCalculatorViewModel() : base() { }

        /// <summary>
        /// Unity uses this constructor; the parameterless one skips passing the file.
        /// </summary>
        [InjectionConstructor]
        public SteelEditorCalculatorViewModel(IScageFile scageFile) : base(scageFile)
        {
        }

        /// <summary>
        /// Re-read through _context each time, so it follows the calculator's current material.
        /// </summary>
        protected override ISteel _steel => _context.ReinforcedConcreteCalculator.WallMaterial.Steel;
        /// <summary>
        /// True only when the calculator material's annex equals StandardAnnexEnum.French.
        /// </summary>
        public override bool IsStandardAnnexFrench => _context.ReinforcedConcreteCalculator.WallMaterial.StandardAnnex == StandardAnnexEnum.French;

        /// <summary>
        /// Broadcasts DataChangedCalculatorMessage through the messenger from the service locator.
        /// </summary>
        public override void Notify()
        {
            ServiceLocator.Current.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>().
                Send(new DataChangedCalculatorMessage());
        }
    }
}
