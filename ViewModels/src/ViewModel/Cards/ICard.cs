using GalaSoft.MvvmLight.Command;
using ScageBusinessLibrary.Options;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.Cards
{
    /// <summary>
    /// Card shown in a layout. Minimize takes it out of the displayed list and Maximize puts it
    /// back.
    /// </summary>
    public interface ICard : IViewModelBased, ILayoutableItem
    {
        /// <summary>
        /// Retire un modèle de vue de la liste des modèle de vues
        /// </summary>
        RelayCommand Minimize { get; }

        /// <summary>
        /// Réintègre un modèle de vue dans la liste des modèles de vue
        /// </summary>
        RelayCommand Maximize { get; }
    }
}
