/*
 * Connects the shared steel editor to the steel of the current case's wall material. The
 * French-annex flag is read from that same material, and every change is broadcast as a
 * DataChangedMessage of type All through the messenger.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using Unity;
using ViewModels.Messages;
using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Materials
{
    public class SteelEditorMaterialsViewModel : SteelEditorViewModel, ISteelEditorMaterialsViewModel
    {
        [InjectionConstructor]
        public SteelEditorMaterialsViewModel(IScageFile scageFile):base(scageFile)
        {
        }

        public SteelEditorMaterialsViewModel()
        {
        }

        /// <summary>
        /// The editor's French-specific behaviour depends on the annex chosen on the wall material,
        /// not on the steel itself.
        /// </summary>
        public override bool IsStandardAnnexFrench => _context.ProjectCaseManager.CurrentCase.ScageProject.WallMaterial.StandardAnnex == StandardAnnexEnum.French;

        public override void Notify()
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.All, false));
        }
        /// <summary>
        /// Evaluated on each access, so the editor always works on the steel of whichever case is
        /// current.
        /// </summary>
        protected override ISteel _steel => _context.ProjectCaseManager.CurrentCase.ScageProject.WallMaterial.Steel;
    }
}
