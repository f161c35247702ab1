/*
 * Concrete editor bound to the reinforced concrete calculator's wall material, whose edits raise
 * the calculator change message.
 */
using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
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
    public class ConcreteEditorCalculatorViewModel :
                 ConcreteEditorViewModel, IConcreteEditorCalculatorViewModel
    {
        public ConcreteEditorCalculatorViewModel() : base() { }

        /// <summary>
        /// Unity uses this constructor; the parameterless one skips passing the file.
        /// </summary>
        [InjectionConstructor]
        public ConcreteEditorCalculatorViewModel(IScageFile scageFile) : base(scageFile)
        {
        }

        /// <summary>
        /// Read through _context on every access, so it always reflects the calculator's current
        /// wall material.
        /// </summary>
        protected override IWallMaterial _source => _context.ReinforcedConcreteCalculator.WallMaterial;
        /// <summary>
        /// True only when the calculator material's annex equals StandardAnnexEnum.French; any other
        /// annex gives false.
        /// </summary>
        public override bool IsStandardAnnexFrench => _context.ReinforcedConcreteCalculator.WallMaterial.StandardAnnex == StandardAnnexEnum.French;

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
