using System.Windows.Input;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.About
{
    /// <summary>
    /// About box. It carries a version string and a command, and joins the undoable file contract
    /// so it can be hosted like the other pages.
    /// </summary>
    public interface IAboutViewModel : IViewModelBased, IUndoableDataVm<ScageBusinessLibrary.IScageFile>
    {
        /// <summary>
        /// Commande permettant d'ouvrir la documentation dans le navigateur
        /// </summary>
        ICommand GoToSolnerexWebsiteCommand { get; }

        /// <summary>
        /// Version de l'application
        /// </summary>
        string Version { get; }
    }
}
