/*
 * Declares the partial factors card. It holds a list of factor rows and a validity flag, and
 * GetFactors returns an IPartialFactorSet for the given enum value.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Options;
using System;
using System.Collections.ObjectModel;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Shared
{
    public interface IPartialFactorViewModel : ICard, IViewModelBased, ILayoutableItem, IUndoableDataVm<IScageFile>
    {
        bool IsValid { get; }
        ObservableCollection<IPartialFactorLineViewModel> PartialFactors { get; }
        /// <summary>
        /// The parameter is typed as System.Enum, so any enum value can be passed.
        /// </summary>
        IPartialFactorSet GetFactors(Enum forEnum);
    }

}
