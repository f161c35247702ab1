/*
 * Declares the standard annex card: the list of StandardAnnexEnum choices and the settable current
 * choice, on top of the data, card and layout contracts.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Shared;
using System.Collections.ObjectModel;
using SydeNo.ViewModels;
using ViewModels.Shared;
using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Shared
{
    public interface IStandardAnnexViewModel : IDataViewModelBased, IViewModelBased, ICard, ILayoutableItem, IUndoableDataVm<IScageFile>
    {
        ObservableCollection<StandardAnnexEnum> StandardAnnexes { get; }
        StandardAnnexEnum SelectedStandardAnnex { get; set; }
    }
}
