/*
 * Connects the shared concrete editor to the wall material of the current project case. The editor
 * reads and writes through _source, and it takes the French-annex flag from that same material.
 * After each change it sends a DataChangedMessage of type All through the messenger.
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
    public class ConcreteEditorMaterialsViewModel : ConcreteEditorViewModel, IConcreteEditorMaterialsViewModel
    {
        [InjectionConstructor]
        public ConcreteEditorMaterialsViewModel(IScageFile scageFile):base(scageFile)
        {
        }

        public ConcreteEditorMaterialsViewModel()
        {
        }

        public override bool IsStandardAnnexFrench => _context.ProjectCaseManager.CurrentCase.ScageProject.WallMaterial.StandardAnnex == StandardAnnexEnum.French;

        protected override void Notify()
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.All, false));
        }
        /// <summary>
        /// This is an expression-bodied property, so it re-reads the current case on every access.
        /// Switching the current case therefore redirects the editor to the new case's material
        /// without rebuilding the view model.
        /// </summary>
        protected override IWallMaterial _source => _context.ProjectCaseManager.CurrentCase.ScageProject.WallMaterial;
    }
}
