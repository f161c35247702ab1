/*
 * Declares the print wizard: the current file, one print-case view model per case, and a read-only
 * flag that says whether printing is enabled.
 */
using ScageBusinessLibrary;
using System.Collections.ObjectModel;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.Print
{
    public interface IPrintWizardViewModel : IViewModelBased, IUndoableDataVm<IScageFile>
    {
        System.Action OnDataChanged { get; set; }
        IMainViewModel MainViewModel { get; set; }
        IScageFile CurrentFile { get; }
        /// <summary>
        /// Because this is an ObservableCollection, a bound list sees cases as they are added or
        /// removed.
        /// </summary>
        ObservableCollection<IPrintCaseViewModel> Cases { get; }
        bool EnablePrint { get; }
    }
}
