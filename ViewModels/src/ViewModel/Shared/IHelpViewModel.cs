/*
 * Declares the help view model, whose only member is a command that takes a string parameter.
 */
using GalaSoft.MvvmLight.Command;
using ScageBusinessLibrary;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.Shared
{
    public interface IHelpViewModel : IViewModelBased, IUndoableDataVm<IScageFile>
    {
        RelayCommand<string> ShowHtmlPage { get; }
    }
}
