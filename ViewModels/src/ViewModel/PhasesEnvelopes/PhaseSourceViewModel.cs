using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using Providers.Shared;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Shared;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Messages;

namespace ViewModels.ViewModel.PhasesEnvelopes
{
    /// <summary>
    /// One line of the phase sources list: the file(s) the phases are read from, the wall of a
    /// double-wall source, and the reading of the phases through the provider of its type.
    /// </summary>
    public class PhaseSourceViewModel : UndoableDataVm<IScageFile>, IPhaseSourceViewModel
    {
        private ICommand _selectFileCommand;
        private ICommand _selectUlsFileCommand;

        public PhaseSourceViewModel(IPhaseSource phaseSource, IScageFile context) : base(context)
        {
            PhaseSource = phaseSource;
        }

        public IPhaseSource PhaseSource { get; }

        /// <summary>
        /// Chosen again on each read, so it follows the files and the source type; null while the
        /// source cannot be read (see PhasageInfosProvider.GetProvider).
        /// </summary>
        public global::Providers.IPhasagesInfosProvider InfosProvider => global::Providers.PhasageInfosProvider.GetProvider(PhaseSource);

        public EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;

        public string InternalEffortFileName => System.IO.Path.GetFileName(InternalEffortFile ?? "");

        /// <summary>
        /// The (SLS) file of the source; a change is recorded for undo and announced to the phase
        /// list.
        /// </summary>
        public string InternalEffortFile
        {
            get => PhaseSource.SlsSourceFile;
            set
            {
                PhaseSource.SlsSourceFile = StackUndo(value, PhaseSource.SlsSourceFile, nameof(InternalEffortFile));
                OnSourceChanged();
            }
        }

        public string UlsInternalEffortFileName => System.IO.Path.GetFileName(UlsInternalEffortFile ?? "");

        /// <summary>
        /// The ULS file, which Excel and Foxta sources have beside the SLS one.
        /// </summary>
        public string UlsInternalEffortFile
        {
            get => PhaseSource.UlsSourceFile;
            set
            {
                PhaseSource.UlsSourceFile = StackUndo(value, PhaseSource.UlsSourceFile, nameof(UlsInternalEffortFile));
                OnSourceChanged();
            }
        }

        public EnumWallChoice SelectedWallChoice
        {
            get => PhaseSource.KreaWallChoice;
            set
            {
                PhaseSource.KreaWallChoice = StackEnumUndo(value, PhaseSource.KreaWallChoice, nameof(SelectedWallChoice));
                OnSourceChanged();
            }
        }

        /// <summary>
        /// The level an Excel source's depths are measured from.
        /// </summary>
        public Length ExcelRefLevel
        {
            get => PhaseSource.ExcelRefLevel;
            set
            {
                PhaseSource.ExcelRefLevel = StackUndo(value, PhaseSource.ExcelRefLevel, nameof(ExcelRefLevel));
                OnSourceChanged();
            }
        }

        /// <summary>
        /// The spacing the loads per metre of an Excel or wall-program source are multiplied by in a
        /// circular project.
        /// </summary>
        public Length PileSpacing
        {
            get => PhaseSource.PileSpacing;
            set
            {
                PhaseSource.PileSpacing = StackUndo(value, PhaseSource.PileSpacing, nameof(PileSpacing));
                OnSourceChanged();
            }
        }

        public ICommand SelectFileCommand => _selectFileCommand ?? (_selectFileCommand = new RelayCommand(() =>
        {
            var fileName = AskFile(InternalEffortFile);
            if (fileName != null) InternalEffortFile = fileName;
        }));

        public ICommand SelectUlsFileCommand => _selectUlsFileCommand ?? (_selectUlsFileCommand = new RelayCommand(() =>
        {
            var fileName = AskFile(UlsInternalEffortFile);
            if (fileName != null) UlsInternalEffortFile = fileName;
        }));

        /// <summary>
        /// Reads the phases of the source; null when no provider can read it, or when its files are
        /// refused (the reason, the text named like the exception type, shown in the error dialog),
        /// so the caller skips the source.
        /// </summary>
        public List<IPhase> ReloadPhasesList()
        {
            var provider = InfosProvider;
            try
            {
                return provider?.ExtractPhases(out bool isDepth).ToList();
            }
            catch (FileProviderException e)
            {
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new OnErrorDialogMessage(LocalizationProvider.Get(e.ExceptionType.ToString())));
                return null;
            }
        }

        public bool ShowRefLevel => PhaseSource.PhaseSourceType == EnumPhaseSourceType.Excel;

        public bool ShowDoubleWallSelector => PhaseSource.PhaseSourceType == EnumPhaseSourceType.Krea && (InfosProvider?.IsDoubleWall ?? false);

        public bool ShowCreationWizard => PhaseSource.PhaseSourceType == EnumPhaseSourceType.Foxta;

        public bool ShowExcelHelp => PhaseSource.PhaseSourceType == EnumPhaseSourceType.Excel;

        /// <summary>
        /// Opens the file dialog of the source type in the folder of the current file; null when
        /// the user cancels.
        /// </summary>
        private string AskFile(string currentFile)
        {
            var openFileDialog = new OpenFileDialog
            {
                Filter = Resources.Strings.InternalEffortFile + @" " + ScageBusinessLibrary.Phasage.PhaseSource.GetFilter(PhaseSource.PhaseSourceType)
            };
            if (!string.IsNullOrEmpty(currentFile) && System.IO.File.Exists(currentFile))
            {
                openFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(currentFile);
            }

            return openFileDialog.ShowDialog() == true ? openFileDialog.FileName : null;
        }

        private void OnSourceChanged()
        {
            Refresh();
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new PhaseSourceChangedMessage());
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
        }

        public override void Refresh()
        {
            base.Refresh();
            RaisePropertyChanged(nameof(InternalEffortFile));
            RaisePropertyChanged(nameof(InternalEffortFileName));
            RaisePropertyChanged(nameof(UlsInternalEffortFile));
            RaisePropertyChanged(nameof(UlsInternalEffortFileName));
            RaisePropertyChanged(nameof(SelectedWallChoice));
            RaisePropertyChanged(nameof(ExcelRefLevel));
            RaisePropertyChanged(nameof(PileSpacing));
            RaisePropertyChanged(nameof(ShowRefLevel));
            RaisePropertyChanged(nameof(ShowDoubleWallSelector));
            RaisePropertyChanged(nameof(ShowCreationWizard));
            RaisePropertyChanged(nameof(ShowExcelHelp));
            RaisePropertyChanged(nameof(UnitSystem));
        }
    }
}
