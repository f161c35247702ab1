/*
 * Declares the steel editor card. It exposes the wrapped steel design, the steel class and branch,
 * and EpsilonUk and EpsilonUd as display strings.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Wall;
using SydeNo.ViewModels;
using ViewModels.ObservableModels;
using ViewModels.Shared;
using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Shared
{
    public interface ISteelEditorViewModel : IDataViewModelBased, IViewModelBased, ICard, ILayoutableItem, IUndoableDataVm<IScageFile>
    {
        string EpsilonUk { get; }
        string EpsilonUd { get; }
        /// <summary>
        /// Class and Branch have no setters here, so this contract cannot change them.
        /// </summary>
        EnumSteelClass Class { get; }
        EnumSteelBranch Branch { get; }
        IObservableSteelDesign SteelDesign { get; }
    }
}
