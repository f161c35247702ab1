/*
 * Connects the shared standard-annex selector to the current case's wall material. A change is
 * reported by sending a DataChangedMessage of type All through the messenger, so dependent cards
 * can react to the new annex.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Wall;
using ViewModels.Messages;
using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Materials
{
    public class StandardAnnexMaterialsViewModel : StandardAnnexViewModel, IStandardAnnexMaterialsViewModel
    {
        #region Constructor

        public StandardAnnexMaterialsViewModel(IScageFile scageFile) : base(scageFile)
        {
        }

        #endregion

        protected override void Notify()
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.All, false));
        }
        /// <summary>
        /// Resolved through the current case on every access rather than captured once.
        /// </summary>
        protected override IWallMaterial _wallMaterial => _context.ProjectCaseManager.CurrentCase.ScageProject.WallMaterial;
    }
}
