using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Printing;
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Providers.Validation.ModelValidation;
using ScageBusinessLibrary.Wall;
using SydeNo.Licence;
using SydeNo.ViewModels;
using ViewModels.Messages;
using ScageBusinessLibrary;

namespace ViewModels.ViewModel.Print
{
    /// <summary>
    /// One PrintCaseViewModel is built for each case of the current file, together with the list of
    /// installed printers.
    /// </summary>
    public class PrintWizardViewModel : UndoableDataVm<IScageFile>, IPrintWizardViewModel
    {
        private Action _onDataChanged;

        public ObservableCollection<IPrintCaseViewModel> Cases { get; set; } = new ObservableCollection<IPrintCaseViewModel>();

        public IEnumerable<string> Printers { get; set; }

        /// <summary>
        /// The setter pushes the callback to every existing case view model. Update also passes it
        /// on to the view models it creates, so assignment order does not matter.
        /// </summary>
        public Action OnDataChanged
        {
            get => _onDataChanged;
            set
            {
                _onDataChanged = value;
                foreach (var scageCase in Cases)
                    scageCase.OnDataChanged = value;
            }
        }

        public string SelectedPrinter { get; set; }

        public IMainViewModel MainViewModel { get; set; }

        public IScageFile CurrentFile => _context;

        /// <summary>
        /// Printing is disabled while the licence is an evaluation licence. This is re-read only
        /// when Refresh raises EnablePrint.
        /// </summary>
        public bool EnablePrint => !ServiceLocator.Current.GetInstance<ILicenceProvider>().IsEvaluation;

        public PrintWizardViewModel() : base(ViewModelBase.IsInDesignModeStatic
            ? ServiceLocator.Current.GetInstance<IScageFile>()
            : null)
        {

        }

        public override void Update()
        {
            base.Update();
            try
            {
                // Local and connected queues are both listed. A queue with a null FullName becomes
                // an empty string.
                Printers = new LocalPrintServer()
                    .GetPrintQueues(new[] {EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections})
                    .ToList()
                    .Cast<PrintQueue>()
                    .Select(printer => printer.FullName ?? "")
                    .ToList();
                // The first printer is preselected. If there are no queues, FirstOrDefault returns
                // null.
                SelectedPrinter = Printers.FirstOrDefault();

                // The case list is rebuilt from scratch on every Update, which drops the previous
                // case view models.
                Cases.Clear();
                foreach (var scageCase in _context.ProjectCaseManager.Cases)
                {
                    var printCaseViewModel = new PrintCaseViewModel(scageCase);

                    // SetDatas must come before any binding, because the constructor left the
                    // context null.
                    printCaseViewModel.SetDatas(_context);
                    printCaseViewModel.OnDataChanged = OnDataChanged;

                    Cases.Add(printCaseViewModel);
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Printers and SelectedPrinter are plain auto-properties, so the view learns of Update's
        /// new values only through these notifications.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            RaisePropertyChanged(nameof(EnablePrint));
            RaisePropertyChanged(nameof(Printers));
            RaisePropertyChanged(nameof(SelectedPrinter));
        }
    }
}
