/*
 * Drives a dialog that configures a phase source from Foxta files, with two parallel
 * configurations held on Model: FoxtaSlsConfig and FoxtaUlsConfig. Model must be assigned before
 * Load(Window) runs. Load builds a FoxtaProject over Model and loads both configurations, then
 * Update rebuilds every option collection and re-picks the previous selections, and Refresh raises
 * change notifications for everything the view binds. Picking a new file follows the same chain:
 * store the path, resolve it against the project folder, reload through the FoxtaProject, then
 * Update and Refresh. Selection properties write straight into the model configuration and notify
 * only themselves.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using Providers.Foxta;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Phasage;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.PhasesEnvelopes
{
    public class PhaseSourceCreationWizardViewModel: UndoableDataVm<IScageFile>, IPhaseSourceCreationWizardViewModel
    {
        /// <summary>
        /// Assigned whenever a file path is set: a provider built from Model when the file can be
        /// found as given or next to the project file, otherwise null.
        /// </summary>
        private Providers.IPhasagesInfosProvider _infosProvider;
        /// <summary>
        /// Created in Load; the file path setters call it, so they depend on Load having run first.
        /// </summary>
        private FoxtaProject _foxtaProject;

        /// <summary>
        /// Validation state for the ULS partial factor, re-run on every Refresh before
        /// PartialFactor is re-announced to the view.
        /// </summary>
        private readonly IValidatableProperty<double> _partialFactorValidatable;

        /// <summary>
        /// Backing fields for the lazily created commands; each command property builds its
        /// RelayCommand on first read and returns the same instance afterwards.
        /// </summary>
        private ICommand _slsSelectFileCommand;
        public ICommand _changeSlsCalculationModelToTPiecoefTaspieCommand;
        private ICommand _changeSlsCalculationModelToGroupieCommand;

        private ICommand _ulsSelectFileCommand;
        public ICommand _changeUlsCalculationModelToTPiecoefTaspieCommand;
        public ICommand _changeUlsCalculationModelToGroupieCommand;

        /// <summary>
        /// Only wires validation and the PartialFactor property; no data is read here, because
        /// every lambda reads Model when it is invoked, so Model may be set after construction.
        /// </summary>
        public PhaseSourceCreationWizardViewModel(IScageFile context):base(context)
        {
            _partialFactorValidatable = new ValidatableProperty<double>(() => Model.FoxtaUlsConfig.PartialFactor);
            // The trailing () => true lets the mandatory rule apply in every state.
            _partialFactorValidatable.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("PartialFactor")), () => true));
            // Fails for values not above 0, using the localized "greater than" message.
            _partialFactorValidatable.Validations.Add(new DoubleIsAboveRule(() => 0, false, () => string.Format(LocalizationProvider.Get("ShouldBeGreaterThan"), "PartialFactor", "0")));
            // Reads and writes Model.FoxtaUlsConfig.PartialFactor directly; after a change it
            // calls Refresh, which also re-validates.
            PartialFactor = new ObservableProperty<double>(() => Model.FoxtaUlsConfig.PartialFactor, (x) => { Model.FoxtaUlsConfig.PartialFactor = x; } , () => { Refresh(); } , () => _partialFactorValidatable);
        }
        
        public EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;
        protected ScageBusinessLibrary.Options.IProjectInfos _projectInfos => _context.ProjectInfos;

        public IPhaseSource Model { get; set; }
        /// <summary>
        /// Unlike the Is... flags below, this reads Model without a null check, so Model has to be
        /// set before the view reads it; the ULS counterpart behaves the same way.
        /// </summary>
        public bool CanChangePhaseSourceModelTypeSls => Model.FoxtaSlsConfig.CanChangePhaseSourceModelType;
        public bool IsSlsGroupie => Model != null && (Model.FoxtaSlsConfig.FoxtaPhaseSourceModelType == EnumFoxtaPhaseSourceModelType.Groupie);
        /// <summary>
        /// True for the Groupie model type, or when the SLS Piecoef load case collection exists and
        /// holds at least two entries; a null collection counts as false.
        /// </summary>
        public bool IsSlsGroupieOrMultipleLoadPiecoef => Model != null && (Model.FoxtaSlsConfig.FoxtaPhaseSourceModelType == EnumFoxtaPhaseSourceModelType.Groupie || SlsPiecoefLoadCases != null && SlsPiecoefLoadCases.Count > 1);
        public bool IsSlsPiecoefTaspie => Model != null && (Model.FoxtaSlsConfig.FoxtaPhaseSourceModelType == EnumFoxtaPhaseSourceModelType.Piecoef_Taspie);
        public bool CanChangePhaseSourceModelTypeUls => Model.FoxtaUlsConfig.CanChangePhaseSourceModelType;
        public bool IsUlsGroupie => Model != null && (Model.FoxtaUlsConfig.FoxtaPhaseSourceModelType == EnumFoxtaPhaseSourceModelType.Groupie);
        public bool IsUlsGroupieOrMultipleLoadPiecoef => Model != null && (Model.FoxtaUlsConfig.FoxtaPhaseSourceModelType == EnumFoxtaPhaseSourceModelType.Groupie || UlsPiecoefLoadCases != null && UlsPiecoefLoadCases.Count > 1);
        public bool IsUlsPiecoefTaspie => Model != null && (Model.FoxtaUlsConfig.FoxtaPhaseSourceModelType == EnumFoxtaPhaseSourceModelType.Piecoef_Taspie);
        public ObservableProperty<double> PartialFactor { get; set; }

        /// <summary>
        /// Shows only the file name part of the stored path, or the fixed placeholder path when no
        /// file is stored.
        /// </summary>
        public string SlsInternalEffortFileName =>
            !string.IsNullOrEmpty(Model.FoxtaSlsConfig.PhaseSourceFile)
                ? System.IO.Path.GetFileName(Model.FoxtaSlsConfig.PhaseSourceFile)
                : @"c:\sample.test";

        public string SlsInternalEffortFile
        {
            get => Model.FoxtaSlsConfig.PhaseSourceFile;
            set
            {
                // The path is stored first because FileExistsAbsoluteOrLocally may overwrite it
                // with the copy found beside the project file, and the provider and loader below
                // must see the final path.
                Model.FoxtaSlsConfig.PhaseSourceFile = value;
                // Passing true makes a project-folder hit rewrite FoxtaSlsConfig; for example,
                // with the project file in folder P and a chosen path Q/x that no longer exists,
                // finding P/x stores P/x as the SLS path.
                _infosProvider = FileExistsAbsoluteOrLocally(SlsInternalEffortFile, true)
                    ? Providers.PhasageInfosProvider.GetProvider(Model)
                    : null;
                // Reloads this configuration from the new file; Load passes false for the same
                // call.
                _foxtaProject.LoadPhaseSource(Model.FoxtaSlsConfig, true);
                // Update must follow the reload so the variant collections reflect the new file,
                // and Refresh then announces them.
                Update();
                Refresh();
            }
        }

        public ICommand SlsSelectFileCommand => _slsSelectFileCommand ?? (_slsSelectFileCommand = new RelayCommand(SelectFileSls));

        /// <summary>
        /// Switching the model type only changes which flags are true; Refresh re-raises the Is...
        /// flags so the view swaps sections, with no reload.
        /// </summary>
        public ICommand ChangeSlsCalculationModelToTPiecoefTaspieCommand => _changeSlsCalculationModelToTPiecoefTaspieCommand ?? (_changeSlsCalculationModelToTPiecoefTaspieCommand = new RelayCommand(() =>
        {
            Model.FoxtaSlsConfig.FoxtaPhaseSourceModelType = EnumFoxtaPhaseSourceModelType.Piecoef_Taspie;
            Refresh();
        }));

        public ICommand ChangeSlsCalculationModelToGroupieCommand => _changeSlsCalculationModelToGroupieCommand ?? (_changeSlsCalculationModelToGroupieCommand = new RelayCommand(() =>
        {
            Model.FoxtaSlsConfig.FoxtaPhaseSourceModelType = EnumFoxtaPhaseSourceModelType.Groupie;
            Refresh();
        }));

        public ObservableCollection<IFoxtaVariant> SlsGroupieVariants { get; set; }

        /// <summary>
        /// Setting a variant also rebuilds its pile and load case lists; with null the previous
        /// lists stay in place, though all three notifications are still raised.
        /// </summary>
        public IFoxtaVariant SelectedSlsGroupieVariant
        {
            get => Model.FoxtaSlsConfig.GroupieVariant;
            set
            {
                Model.FoxtaSlsConfig.GroupieVariant = value;
                if (value != null)
                {
                    SlsGroupiePiles = new ObservableCollection<IFoxtaGroupiePile>(Model.FoxtaSlsConfig.GroupieVariant.GroupiePiles);
                    SlsGroupieLoadCases = new ObservableCollection<int>(Model.FoxtaSlsConfig.GroupieVariant.GroupieLoadCases);
                }

                RaisePropertyChanged("SelectedSlsGroupieVariant");
                RaisePropertyChanged("SlsGroupieLoadCases");
                RaisePropertyChanged("SlsGroupiePiles");
            }
        }

        public ObservableCollection<IFoxtaGroupiePile> SlsGroupiePiles { get; set; }

        /// <summary>
        /// Reads through GroupieVariant, so a Groupie variant must be selected before this is read
        /// or written.
        /// </summary>
        public IFoxtaGroupiePile SelectedSlsGroupiePile
        {
            get => Model.FoxtaSlsConfig.GroupieVariant.GroupiePile;
            set
            {
                Model.FoxtaSlsConfig.GroupieVariant.GroupiePile = value;
                RaisePropertyChanged("SelectedSlsGroupiePile");
            }
        }

        public ObservableCollection<int> SlsGroupieLoadCases { get; set; }

        /// <summary>
        /// Same precondition as the pile selection: the value lives on the currently selected
        /// Groupie variant.
        /// </summary>
        public int SelectedSlsGroupieLoadCase
        {
            get => Model.FoxtaSlsConfig.GroupieVariant.GroupieLoadCase;
            set
            {
                Model.FoxtaSlsConfig.GroupieVariant.GroupieLoadCase = value;
                RaisePropertyChanged("SelectedSlsGroupieLoadCase");
            }
        }

        public ObservableCollection<IFoxtaVariant> SlsPiecoefVariants { get; set; }

        /// <summary>
        /// Plain pass-through to the SLS configuration; Update may replace the stored object with
        /// the same-named instance from a reloaded list.
        /// </summary>
        public IFoxtaVariant SelectedSlsDirectionXVariant
        {
            get => Model.FoxtaSlsConfig.DirectionXPiecoefVariant;
            set
            {
                Model.FoxtaSlsConfig.DirectionXPiecoefVariant = value;
                RaisePropertyChanged("SelectedSlsDirectionXVariant");
            }
        }

        public IFoxtaVariant SelectedSlsDirectionYVariant
        {
            get => Model.FoxtaSlsConfig.DirectionYPiecoefVariant;
            set
            {
                Model.FoxtaSlsConfig.DirectionYPiecoefVariant = value;
                RaisePropertyChanged("SelectedSlsDirectionYVariant");
            }
        }

        public ObservableCollection<string> SlsPiecoefLoadCases { get; set; }

        /// <summary>
        /// Holds a single load case name despite the plural in the property name; the list it is
        /// picked from is SlsPiecoefLoadCases.
        /// </summary>
        public string SelectedSlsDirectionXPiecoefLoadCases
        {
            get => Model.FoxtaSlsConfig.DirectionXPiecoefLoadCase;
            set
            {
                Model.FoxtaSlsConfig.DirectionXPiecoefLoadCase = value;
                RaisePropertyChanged("SelectedSlsDirectionXPiecoefLoadCases");
            }
        }

        public string SelectedSlsDirectionYPiecoefLoadCases
        {
            get => Model.FoxtaSlsConfig.DirectionYPiecoefLoadCase;
            set
            {
                Model.FoxtaSlsConfig.DirectionYPiecoefLoadCase = value;
                RaisePropertyChanged("SelectedSlsDirectionYPiecoefLoadCases");
            }
        }

        public ObservableCollection<IFoxtaVariant> SlsTaspieVariants { get; set; }

        public IFoxtaVariant SelectedSlsDirectionZVariant
        {
            get => Model.FoxtaSlsConfig.DirectionZTaspieVariant;
            set
            {
                Model.FoxtaSlsConfig.DirectionZTaspieVariant = value;
                RaisePropertyChanged("SelectedSlsDirectionZVariant");
            }
        }

        /// <summary>
        /// ULS mirror of SlsInternalEffortFileName with the same placeholder fallback.
        /// </summary>
        public string UlsInternalEffortFileName =>
            !string.IsNullOrEmpty(Model.FoxtaUlsConfig.PhaseSourceFile)
                ? System.IO.Path.GetFileName(Model.FoxtaUlsConfig.PhaseSourceFile)
                : @"c:\sample.test";

        public string UlsInternalEffortFile
        {
            get => Model.FoxtaUlsConfig.PhaseSourceFile;
            set
            {
                // Same order as the SLS setter; false makes a project-folder hit rewrite
                // FoxtaUlsConfig instead.
                Model.FoxtaUlsConfig.PhaseSourceFile = value;
                _infosProvider = FileExistsAbsoluteOrLocally(UlsInternalEffortFile, false)
                    ? Providers.PhasageInfosProvider.GetProvider(Model)
                    : null;
                _foxtaProject.LoadPhaseSource(Model.FoxtaUlsConfig, true);
                Update();
                Refresh();
            }
        }

        public ICommand UlsSelectFileCommand => _ulsSelectFileCommand ?? (_ulsSelectFileCommand = new RelayCommand(SelectFileUls));

        /// <summary>
        /// ULS mirror of the SLS type switch; only notifications are raised.
        /// </summary>
        public ICommand ChangeUlsCalculationModelToTPiecoefTaspieCommand => _changeUlsCalculationModelToTPiecoefTaspieCommand ?? (_changeUlsCalculationModelToTPiecoefTaspieCommand = new RelayCommand(() =>
        {
            Model.FoxtaUlsConfig.FoxtaPhaseSourceModelType = EnumFoxtaPhaseSourceModelType.Piecoef_Taspie;
            Refresh();
        }));

        public ICommand ChangeUlsCalculationModelToGroupieCommand => _changeUlsCalculationModelToGroupieCommand ?? (_changeUlsCalculationModelToGroupieCommand = new RelayCommand(() =>
        {
            Model.FoxtaUlsConfig.FoxtaPhaseSourceModelType = EnumFoxtaPhaseSourceModelType.Groupie;
            Refresh();
        }));

        public ObservableCollection<IFoxtaVariant> UlsGroupieVariants { get; set; }

        /// <summary>
        /// Rebuilds the ULS pile and load case lists only for a non-null variant, as on the SLS
        /// side.
        /// </summary>
        public IFoxtaVariant SelectedUlsGroupieVariant
        {
            get => Model.FoxtaUlsConfig.GroupieVariant;
            set
            {
                Model.FoxtaUlsConfig.GroupieVariant = value;
                if (value != null)
                {
                    UlsGroupiePiles = new ObservableCollection<IFoxtaGroupiePile>(Model.FoxtaUlsConfig.GroupieVariant.GroupiePiles);
                    UlsGroupieLoadCases = new ObservableCollection<int>(Model.FoxtaUlsConfig.GroupieVariant.GroupieLoadCases);
                }

                RaisePropertyChanged("SelectedUlsGroupieVariant");
                RaisePropertyChanged("UlsGroupieLoadCases");
                RaisePropertyChanged("UlsGroupiePiles");
            }
        }

        public ObservableCollection<IFoxtaGroupiePile> UlsGroupiePiles { get; set; }

        /// <summary>
        /// Depends on a selected ULS Groupie variant, like the SLS pile selection.
        /// </summary>
        public IFoxtaGroupiePile UlsSelectedGroupiePile
        {
            get => Model.FoxtaUlsConfig.GroupieVariant.GroupiePile;
            set
            {
                Model.FoxtaUlsConfig.GroupieVariant.GroupiePile = value;
                RaisePropertyChanged("UlsSelectedGroupiePile");
            }
        }

        public ObservableCollection<int> UlsGroupieLoadCases { get; set; }

        public int UlsSelectedGroupieLoadCase
        {
            get => Model.FoxtaUlsConfig.GroupieVariant.GroupieLoadCase;
            set
            {
                Model.FoxtaUlsConfig.GroupieVariant.GroupieLoadCase = value;
                RaisePropertyChanged("UlsSelectedGroupieLoadCase");
            }
        }

        public ObservableCollection<IFoxtaVariant> UlsPiecoefVariants { get; set; }

        public IFoxtaVariant UlsSelectedDirectionXVariant
        {
            get => Model.FoxtaUlsConfig.DirectionXPiecoefVariant;
            set
            {
                Model.FoxtaUlsConfig.DirectionXPiecoefVariant = value;
                RaisePropertyChanged("UlsSelectedDirectionXVariant");
            }
        }

        public IFoxtaVariant UlsSelectedDirectionYVariant
        {
            get => Model.FoxtaUlsConfig.DirectionYPiecoefVariant;
            set
            {
                Model.FoxtaUlsConfig.DirectionYPiecoefVariant = value;
                RaisePropertyChanged("UlsSelectedDirectionYVariant");
            }
        }

        public ObservableCollection<string> UlsPiecoefLoadCases { get; set; }

        public string UlsSelectedDirectionXPiecoefLoadCases
        {
            get => Model.FoxtaUlsConfig.DirectionXPiecoefLoadCase;
            set
            {
                Model.FoxtaUlsConfig.DirectionXPiecoefLoadCase = value;
                RaisePropertyChanged("UlsSelectedDirectionXPiecoefLoadCases");
            }
        }

        public string UlsSelectedDirectionYPiecoefLoadCases
        {
            get => Model.FoxtaUlsConfig.DirectionYPiecoefLoadCase;
            set
            {
                Model.FoxtaUlsConfig.DirectionYPiecoefLoadCase = value;
                RaisePropertyChanged("UlsSelectedDirectionYPiecoefLoadCases");
            }
        }

        public ObservableCollection<IFoxtaVariant> UlsTaspieVariants { get; set; }

        public IFoxtaVariant UlsSelectedDirectionZVariant
        {
            get => Model.FoxtaUlsConfig.DirectionZTaspieVariant;
            set
            {
                Model.FoxtaUlsConfig.DirectionZTaspieVariant = value;
                RaisePropertyChanged("UlsSelectedDirectionZVariant");
            }
        }

        /// <summary>
        /// Opens a file picker for the SLS source file and routes any choice through
        /// SlsInternalEffortFile so the whole reload chain runs.
        /// </summary>
        private void SelectFileSls()
        {
            // The dialog filter is the localized label followed by the filter text supplied for
            // the Foxta source type.
            var filter = ScageBusinessLibrary.Phasage.PhaseSource.GetFilter(EnumPhaseSourceType.Foxta);
            var openFileDialog = new OpenFileDialog
            {
                Filter = Resources.Strings.InternalEffortFile + @" " + filter
            };

            // Starts the dialog in the current file's folder only when that file resolves; this
            // check can itself rewrite the stored SLS path to the project-folder copy, even if the
            // dialog is later cancelled.
            if (FileExistsAbsoluteOrLocally(SlsInternalEffortFile, true))
            {
                string folderPath = System.IO.Path.GetDirectoryName(SlsInternalEffortFile);
                if (folderPath != null)
                {
                    openFileDialog.InitialDirectory = folderPath;
                }
            }

            // ShowDialog returns a nullable bool; only an explicit true counts as a choice, so
            // cancelling leaves the configuration unchanged.
            var result = openFileDialog.ShowDialog();
            if (result == true)
            {
                SlsInternalEffortFile = openFileDialog.FileName;
            }

            // Raised in both outcomes so the view re-reads the path, which may have been rewritten
            // by the existence check above.
            RaisePropertyChanged("SlsInternalEffortFile");
        }

        /// <summary>
        /// ULS twin of SelectFileSls, resolving and storing the path on FoxtaUlsConfig.
        /// </summary>
        private void SelectFileUls()
        {
            var filter = ScageBusinessLibrary.Phasage.PhaseSource.GetFilter(EnumPhaseSourceType.Foxta);
            var openFileDialog = new OpenFileDialog
            {
                Filter = Resources.Strings.InternalEffortFile + @" " + filter
            };

            if (FileExistsAbsoluteOrLocally(UlsInternalEffortFile, false))
            {
                string folderPath = System.IO.Path.GetDirectoryName(UlsInternalEffortFile);
                if (folderPath != null)
                {
                    openFileDialog.InitialDirectory = folderPath;
                }
            }

            var result = openFileDialog.ShowDialog();
            if (result == true)
            {
                UlsInternalEffortFile = openFileDialog.FileName;
            }

            RaisePropertyChanged("UlsInternalEffortFile");
        }

        #region IViewModelBased

        /// <summary>
        /// Dialog host settings: a localized title and OK/Cancel captions.
        /// </summary>
        public string Title => LocalizationProvider.Get("FoxtaPhaseSourceCreationWizard");
        public string OkText => LocalizationProvider.Get("Ok");
        /// <summary>
        /// Yes and No captions stay empty because the button set below is OKCancel.
        /// </summary>
        public string YesText => "";
        public string NoText => "";
        public string CancelText => LocalizationProvider.Get("Cancel");
        /// <summary>
        /// The window is fixed at 650 by 650 by setting both size and minimum size.
        /// </summary>
        public double Width => 650;
        public double MinWidth => 650;
        public double Height => 650;
        public double MinHeight => 650;
        public bool IsOpened { get; set; }
        public MessageBoxButton? MessageBoxButton => System.Windows.MessageBoxButton.OKCancel;
        public Action<MessageBoxResult> CloseActionCallback { get; set; }

        public void Close()
        {
        }

        #endregion

        #region IWindowHandler

        /// <summary>
        /// Entry point when the window opens; everything else expects _foxtaProject and the loaded
        /// variant lists to exist.
        /// </summary>
        public void Load(Window window)
        {
            // Built over the current Model, so a Model assigned after this call would not be the
            // one loaded.
            _foxtaProject = new FoxtaProject(Model);
            // Both configurations are loaded with false here, unlike the true used when a file is
            // picked.
            _foxtaProject.LoadPhaseSource(Model.FoxtaSlsConfig, false);
            _foxtaProject.LoadPhaseSource(Model.FoxtaUlsConfig, false);

            // Update fills the collections before Refresh announces them, so the view binds to
            // populated lists.
            Update();
            Refresh();
        }

        /// <summary>
        /// Resolves a source file either at its stored path or by its file name inside the project
        /// file's folder, rewriting the stored path when only the second form is found.
        /// </summary>
        private bool FileExistsAbsoluteOrLocally(string file, bool isMainFile)
        {
            // File.Exists resolves a relative path against the process working directory and
            // returns false for null or empty input.
            if (System.IO.File.Exists(file))
            {
                return true;
            }

            // Without a saved project path there is no folder to search, so the lookup ends here.
            if (string.IsNullOrEmpty(_projectInfos.ProjectFilePath))
            {
                return false;
            }

            // Keeps only the file name, so any folder in the stored path is ignored; an empty path
            // probes the project folder itself, which File.Exists reports as false.
            var projectFolder = System.IO.Path.GetDirectoryName(_projectInfos.ProjectFilePath);
            var fileName = System.IO.Path.GetFileName(file);
            var absoluteAddress = System.IO.Path.Combine(projectFolder, fileName);
            // On a hit the stored path becomes this combined path, so later reads and the provider
            // use the file beside the project.
            if (System.IO.File.Exists(absoluteAddress))
            {
                // isMainFile picks the configuration to rewrite: true for SLS, false for ULS.
                if (isMainFile)
                {
                    Model.FoxtaSlsConfig.PhaseSourceFile = absoluteAddress;
                }
                else
                {
                    Model.FoxtaUlsConfig.PhaseSourceFile = absoluteAddress;
                }

                return true;
            }

            return false;
        }

        #endregion
        /// <summary>
        /// Rebuilds every option collection from the configurations and re-points each selection at
        /// the instance with the same name in the new list, so selections survive a reload whenever
        /// the name still exists.
        /// </summary>
        public override void Update()
        {
            // The base update runs before any collection here is rebuilt.
            base.Update();
            #region SLS

            #region PIECOEF

            // Names are captured before the collection is replaced; a null name means nothing was
            // selected and only matches a variant whose Name is also null.
            var selectedPiecoefSlsVariantXName = Model.FoxtaSlsConfig.DirectionXPiecoefVariant?.Name;
            var selectedPiecoefSlsVariantYName = Model.FoxtaSlsConfig.DirectionYPiecoefVariant?.Name;
            // A new collection instance is built and announced so the bound list sees the new
            // contents.
            SlsPiecoefVariants = new ObservableCollection<IFoxtaVariant>(Model.FoxtaSlsConfig.PiecoefVariants);
            RaisePropertyChanged("SlsPiecoefVariants");
            // If the old X variant was named V2 and the reloaded list holds V2, the list's own V2
            // instance is stored; if V2 is gone, the old object is left unchanged.
            if (Model.FoxtaSlsConfig.PiecoefVariants.Exists(x => x.Name == selectedPiecoefSlsVariantXName))
            {
                Model.FoxtaSlsConfig.DirectionXPiecoefVariant = Model.FoxtaSlsConfig.PiecoefVariants.Find(x => x.Name == selectedPiecoefSlsVariantXName);
            }

            if (Model.FoxtaSlsConfig.PiecoefVariants.Exists(x => x.Name == selectedPiecoefSlsVariantYName))
            {
                Model.FoxtaSlsConfig.DirectionYPiecoefVariant = Model.FoxtaSlsConfig.PiecoefVariants.Find(x => x.Name == selectedPiecoefSlsVariantYName);
            }

            #endregion

            #region PIECOEF

            // Same capture and re-pick for the ULS Piecoef X and Y variants.
            var selectedPiecoefUlsVariantXName = Model.FoxtaUlsConfig.DirectionXPiecoefVariant?.Name;
            var selectedPiecoefUlsVariantYName = Model.FoxtaUlsConfig.DirectionYPiecoefVariant?.Name;
            UlsPiecoefVariants = new ObservableCollection<IFoxtaVariant>(Model.FoxtaUlsConfig.PiecoefVariants);
            RaisePropertyChanged("UlsPiecoefVariants");
            if (Model.FoxtaUlsConfig.PiecoefVariants.Exists(x => x.Name == selectedPiecoefUlsVariantXName))
            {
                Model.FoxtaUlsConfig.DirectionXPiecoefVariant = Model.FoxtaUlsConfig.PiecoefVariants.Find(x => x.Name == selectedPiecoefUlsVariantXName);
            }

            if (Model.FoxtaUlsConfig.PiecoefVariants.Exists(x => x.Name == selectedPiecoefUlsVariantYName))
            {
                Model.FoxtaUlsConfig.DirectionYPiecoefVariant = Model.FoxtaUlsConfig.PiecoefVariants.Find(x => x.Name == selectedPiecoefUlsVariantYName);
            }

            #endregion

            #region TASPIE

            // Only one Taspie direction, Z, is tracked per configuration, and it is restored by
            // name in the same way.
            var selectedTaspieSlsVariantXName = Model.FoxtaSlsConfig.DirectionZTaspieVariant?.Name;
            SlsTaspieVariants = new ObservableCollection<IFoxtaVariant>(Model.FoxtaSlsConfig.TaspieVariants);
            RaisePropertyChanged("SlsTaspieVariants");
            if (Model.FoxtaSlsConfig.TaspieVariants.Exists(x => x.Name == selectedTaspieSlsVariantXName))
            {
                Model.FoxtaSlsConfig.DirectionZTaspieVariant = Model.FoxtaSlsConfig.TaspieVariants.Find(x => x.Name == selectedTaspieSlsVariantXName);
            }

            #endregion

            #region TASPIE

            var selectedTaspieUlsVariantXName = Model.FoxtaUlsConfig.DirectionZTaspieVariant?.Name;
            UlsTaspieVariants = new ObservableCollection<IFoxtaVariant>(Model.FoxtaUlsConfig.TaspieVariants);
            RaisePropertyChanged("UlsTaspieVariants");
            if (Model.FoxtaUlsConfig.TaspieVariants.Exists(x => x.Name == selectedTaspieUlsVariantXName))
            {
                Model.FoxtaUlsConfig.DirectionZTaspieVariant = Model.FoxtaUlsConfig.TaspieVariants.Find(x => x.Name == selectedTaspieUlsVariantXName);
            }

            #endregion

            #region GROUPIE

            // Pile and load case are captured before the variant is swapped, because they live on
            // the variant object being replaced.
            var selectedGroupieSlsVariantName = Model.FoxtaSlsConfig.GroupieVariant?.Name;
            var selectedSlsGroupiePile = Model.FoxtaSlsConfig.GroupieVariant?.GroupiePile;
            // Nullable: with no Groupie variant selected this is null, and the load case restore
            // below then matches nothing.
            var selectedSlsGroupieLoadCase = Model.FoxtaSlsConfig.GroupieVariant?.GroupieLoadCase;
            SlsGroupieVariants = new ObservableCollection<IFoxtaVariant>(Model.FoxtaSlsConfig.GroupieVariants);
            RaisePropertyChanged("SlsGroupieVariants");
            if (Model.FoxtaSlsConfig.GroupieVariants.Exists(x => x.Name == selectedGroupieSlsVariantName))
            {
                Model.FoxtaSlsConfig.GroupieVariant = Model.FoxtaSlsConfig.GroupieVariants.Find(x => x.Name == selectedGroupieSlsVariantName);
            }

            // Pile and load case lists are rebuilt only when a Groupie variant is selected;
            // otherwise the earlier lists remain.
            if (Model.FoxtaSlsConfig.GroupieVariant != null)
            {
                SlsGroupiePiles = new ObservableCollection<IFoxtaGroupiePile>(Model.FoxtaSlsConfig.GroupieVariant.GroupiePiles);
                SlsGroupieLoadCases = new ObservableCollection<int>(Model.FoxtaSlsConfig.GroupieVariant.GroupieLoadCases);
                RaisePropertyChanged("SlsGroupiePiles");
                RaisePropertyChanged("SlsGroupieLoadCases");

                // Piles are matched with IsEqual rather than by reference, so an equal pile in the
                // reloaded variant replaces the old selection.
                if (Model.FoxtaSlsConfig.GroupieVariant.GroupiePiles.Exists(x => x.IsEqual(selectedSlsGroupiePile)))
                {
                    Model.FoxtaSlsConfig.GroupieVariant.GroupiePile = Model.FoxtaSlsConfig.GroupieVariant.GroupiePiles.Find(x => x.IsEqual(selectedSlsGroupiePile));
                }

                // Writes the captured number onto the new variant when it exists there: previous
                // case 3 with new list [1, 3, 5] stores 3, while a list [1, 2] leaves the new
                // variant's own value.
                if (Model.FoxtaSlsConfig.GroupieVariant.GroupieLoadCases.Exists(x => x == selectedSlsGroupieLoadCase))
                {
                    Model.FoxtaSlsConfig.GroupieVariant.GroupieLoadCase = Model.FoxtaSlsConfig.GroupieVariant.GroupieLoadCases.Find(x => x == selectedSlsGroupieLoadCase);
                }
            }

            #endregion

            #endregion SLS

            #region ULS

            #region GROUPIE

            // ULS Groupie restore, identical in steps to the SLS block above.
            var selectedGroupieUlsVariantName = Model.FoxtaUlsConfig.GroupieVariant?.Name;
            var selectedUlsGroupiePile = Model.FoxtaUlsConfig.GroupieVariant?.GroupiePile;
            var selectedUlsGroupieLoadCase = Model.FoxtaUlsConfig.GroupieVariant?.GroupieLoadCase;
            UlsGroupieVariants = new ObservableCollection<IFoxtaVariant>(Model.FoxtaUlsConfig.GroupieVariants);
            RaisePropertyChanged("UlsGroupieVariants");
            if (Model.FoxtaUlsConfig.GroupieVariants.Exists(x => x.Name == selectedGroupieUlsVariantName))
            {
                Model.FoxtaUlsConfig.GroupieVariant = Model.FoxtaUlsConfig.GroupieVariants.Find(x => x.Name == selectedGroupieUlsVariantName);
            }

            // Skipped when no ULS Groupie variant is selected, which leaves the earlier pile and
            // load case lists in place.
            if (Model.FoxtaUlsConfig.GroupieVariant != null)
            {
                UlsGroupiePiles = new ObservableCollection<IFoxtaGroupiePile>(Model.FoxtaUlsConfig.GroupieVariant.GroupiePiles);
                UlsGroupieLoadCases = new ObservableCollection<int>(Model.FoxtaUlsConfig.GroupieVariant.GroupieLoadCases);
                RaisePropertyChanged("UlsGroupiePiles");
                RaisePropertyChanged("UlsGroupieLoadCases");

                if (Model.FoxtaUlsConfig.GroupieVariant.GroupiePiles.Exists(x => x.IsEqual(selectedUlsGroupiePile)))
                {
                    Model.FoxtaUlsConfig.GroupieVariant.GroupiePile = Model.FoxtaUlsConfig.GroupieVariant.GroupiePiles.Find(x => x.IsEqual(selectedUlsGroupiePile));
                }

                if (Model.FoxtaUlsConfig.GroupieVariant.GroupieLoadCases.Exists(x => x == selectedUlsGroupieLoadCase))
                {
                    Model.FoxtaUlsConfig.GroupieVariant.GroupieLoadCase = Model.FoxtaUlsConfig.GroupieVariant.GroupieLoadCases.Find(x => x == selectedUlsGroupieLoadCase);
                }
            }

            #endregion

            #endregion ULS

        }

        /// <summary>
        /// Only raises notifications and re-validates; it does not rebuild collections, so after a
        /// reload Update has to run first.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // The visibility flags go first; they derive from the model type and load case count
            // rather than from stored values.
            RaisePropertyChanged("CanChangePhaseSourceModelTypeSls");
            RaisePropertyChanged("IsSlsGroupie");
            RaisePropertyChanged("IsSlsGroupieOrMultipleLoadPiecoef");
            RaisePropertyChanged("IsSlsPiecoefTaspie");
            RaisePropertyChanged("IsUlsGroupie");
            RaisePropertyChanged("IsUlsGroupieOrMultipleLoadPiecoef");
            RaisePropertyChanged("IsUlsPiecoefTaspie");

            // Every SLS bound property is re-announced, including the file name and each
            // selection.
            RaisePropertyChanged("SlsInternalEffortFileName");
            RaisePropertyChanged("SlsInternalEffortFile");
            RaisePropertyChanged("SlsGroupieVariants");
            RaisePropertyChanged("SelectedSlsGroupieVariant");
            RaisePropertyChanged("SlsGroupiePiles");
            RaisePropertyChanged("SelectedSlsGroupiePile");
            RaisePropertyChanged("SlsGroupieLoadCases");
            RaisePropertyChanged("SelectedSlsGroupieLoadCase");
            RaisePropertyChanged("SlsPiecoefVariants");
            RaisePropertyChanged("SelectedSlsDirectionXVariant");
            // A property path string, raised alongside the variant itself for bindings that use
            // the variant's Name.
            RaisePropertyChanged("SelectedSlsDirectionXVariant.Name");
            RaisePropertyChanged("SlsPiecoefLoadCases");
            RaisePropertyChanged("SelectedSlsDirectionXPiecoefLoadCases");
            RaisePropertyChanged("SelectedSlsDirectionYVariant");
            RaisePropertyChanged("SelectedSlsDirectionYPiecoefLoadCases");
            RaisePropertyChanged("SlsTaspieVariants");
            RaisePropertyChanged("SelectedSlsDirectionZVariant");

            RaisePropertyChanged("CanChangePhaseSourceModelTypeUls");
            RaisePropertyChanged("UlsInternalEffortFileName");
            RaisePropertyChanged("UlsInternalEffortFile");
            RaisePropertyChanged("UlsGroupieVariants");
            RaisePropertyChanged("SelectedUlsGroupieVariant");
            RaisePropertyChanged("UlsGroupiePiles");
            RaisePropertyChanged("UlsSelectedGroupiePile");
            RaisePropertyChanged("UlsGroupieLoadCases");
            RaisePropertyChanged("UlsSelectedGroupieLoadCase");
            RaisePropertyChanged("UlsPiecoefVariants");
            RaisePropertyChanged("UlsSelectedDirectionXVariant");
            RaisePropertyChanged("UlsPiecoefLoadCases");
            RaisePropertyChanged("UlsSelectedDirectionXPiecoefLoadCases");
            RaisePropertyChanged("UlsSelectedDirectionYVariant");
            RaisePropertyChanged("UlsSelectedDirectionYPiecoefLoadCases");
            RaisePropertyChanged("UlsTaspieVariants");
            RaisePropertyChanged("UlsSelectedDirectionZVariant");

            // Validation runs before PartialFactor is raised, so the view reads the updated error
            // state together with the value.
            _partialFactorValidatable.Validate();
            RaisePropertyChanged("PartialFactor");
        }
    }
}
