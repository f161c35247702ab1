/*
 * Backs the home screen with the recent and favorite file lists, a language picker, licence
 * details and commands. Most commands only send messenger messages for other parts of the
 * application to handle, such as new file, open file, view changes and dialogs. The recent-file
 * wrappers are rebuilt from RecentFileListProvider on every read. Toggling a favorite writes to
 * the underlying descriptor and sends SaveFavoritesMessage. This view model registers for that
 * message at construction, so it persists the list and re-raises the list notifications. In design
 * mode the base context comes from the service locator and the commands are not created.
 */
namespace ViewModels.ViewModel.Home
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using Common;

    using CommonServiceLocator;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    using Providers;
    using Providers.Files;
    using Providers.Mail;
    using Providers.Options;

    using ScageBusinessLibrary;
    using ScageBusinessLibrary.Options;

    using SydeNo.ViewModels;

    using ViewModels.Messages;

    public class WelcomeViewModel : UndoableDataVm<IScageFile>, IWelcomeViewModel
    {
        #region Constructors

        /// <summary>
        /// At runtime the base receives a null context, and commands and the message registration
        /// are set up here. The language list is filled in both modes.
        /// </summary>
        public WelcomeViewModel() : base(IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : default!)
        {
            if (!IsInDesignMode)
            {
                OpenCommand = new RelayCommand<string>(OpenFile, false);
                OpenFileCommand = new RelayCommand(() => this.OpenFile(""), false);
                ShowCalculatorCommand = new RelayCommand(ShowCalculator, false);
                ShowAboutCommand = new RelayCommand(ShowAbout, false);
                ShowHelpCommand = new RelayCommand(ShowHelp, false);
                ShowExamplesCommand = new RelayCommand(ShowExamples, false);
                NewFileCommand = new RelayCommand(NewFile, false);
                ChangeFavorite = new RelayCommand<RecentFileViewModel>(ChangeRecentFileFavorite, false);
                ServiceLocator.Current.GetInstance<IMessenger>().Register<SaveFavoritesMessage>(this, SaveFavorites);
            }

            this.ProgramLanguageItems = new ObservableCollection<Tuple<string, string>>();
            var currentLanguageCode = ServiceLocator.Current.GetInstance<IOptionFile>().Language;

            for (var i = 0; i < ScageOptions.AvailableLanguageCode.Count; i++)
            {
                var currentLanguage = ScageOptions.AvailableLanguageCode[i];

                // Each item pairs a language code (Item1) with its native display name, first
                // letter capitalised (Item2). ProgramLanguageIndex matches against Item1.
                this.ProgramLanguageItems.Add(new Tuple<string, string>(currentLanguage, CultureInfo.GetCultureInfo(currentLanguage).NativeName.FirstCharToUpper()));
            }
        }

        /// <summary>
        /// Unity resolves this constructor. Chaining to the parameterless one sets up commands and
        /// languages before the wizard view model is stored.
        /// </summary>
        [Unity.InjectionConstructor]
        public WelcomeViewModel(IScageFile scageFile,
            IKeysLicencesInformationWizardViewModel licenceInformationWizard) : this()
        {
            KeysLicencesInformationWizardViewModel = licenceInformationWizard;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Favorites and non-favorites are split by IsFavorite. Each read goes through _recentFiles
        /// and so creates fresh wrapper objects.
        /// </summary>
        public IEnumerable<RecentFileViewModel> RecentFiles => _recentFiles.Where(n => !n.IsFavorite);

        public IEnumerable<RecentFileViewModel> FavoritesRecentFiles => _recentFiles.Where(n => n.IsFavorite);

        private bool HasFavorites => FavoritesRecentFiles != null && FavoritesRecentFiles.Any();

        public Visibility HasFavoritesVisibility
        {
            get
            {
                if (!this.HasFavorites)
                {
                    // Collapsed when no recent file is marked as a favorite, so the favorites
                    // section takes no space.
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        public RelayCommand<RecentFileViewModel> ChangeFavorite { get; private set; }

        private List<RecentFileViewModel> _recentFiles
        {
            get
            {
                if (!IsInDesignMode)
                {
                    var test = RecentFileListProvider.RecentFiles.Select(n => new RecentFileViewModel(n)).ToList();
                    return test;
                }
                else
                {
                    // Designer previews get fixed sample entries instead of the provider's list.
                    return GetDebugTimeRecentFiles();
                }
            }
        }

        public bool IsEvaluationLicence
        {
            get
            {
                return ServiceLocator.Current.GetInstance<SydeNo.Licence.ILicenceProvider>().IsEvaluation;
            }
        }

        private List<RecentFileViewModel> GetDebugTimeRecentFiles()
        {
            return new List<RecentFileViewModel>()
            {
                new RecentFileViewModel(new RecentFileDesc("E:\\Users\\user\\Documents\\scage\\ex 07 - details numeriques not updated.scg")),
                new RecentFileViewModel(new RecentFileDesc("E:\\Users\\user\\Documents\\scage\\bug_enveloppe.scg")),
                new RecentFileViewModel(new RecentFileDesc("E:\\demo.scg*")),
            };
        }

        public string LicenceInformation
        {
            get
            {
                return ServiceLocator.Current.GetInstance<SydeNo.Licence.ILicenceProvider>().CustomerName;
            }
        }
        #region Language

        public ObservableCollection<Tuple<string, string>> ProgramLanguageItems { get; }

        private static List<string> ScageProgramLanguageItems => ScageOptions.AvailableLanguages;

        /// <summary>
        /// The getter does a linear search for the current language code and returns -1 when it is
        /// not in the list. The setter uses the value as an index, so it must be between 0 and
        /// Count - 1.
        /// </summary>
        public int ProgramLanguageIndex
        {
            get
            {
                var currentLanguage = SydeNo.Localisation.LocalizationProvider.GetCurrentLanguage();
                for (var i = 0; i < this.ProgramLanguageItems.Count; i++)
                {
                    if (this.ProgramLanguageItems[i].Item1 == currentLanguage)
                    {
                        return i;
                    }   
                }
                return -1;
            }
            set
            {
                SydeNo.Localisation.LocalizationProvider.ChangeLanguageTo(this.ProgramLanguageItems[value].Item1);
                var option = ServiceLocator.Current.GetInstance<IOptionFile>();
                // Saves the options file to its destination path right away, so the chosen
                // language persists for the next session.
                option.GetSerializerProxy().Serialize<ISerializerProxy<IOptionFile>, IOptionFile>(option.DestPath);
                RaisePropertyChanged(nameof(ProgramLanguageIndex));
            }
        } 
        #endregion
        #region Commands

        public RelayCommand<string> OpenCommand { get; }

        public RelayCommand NewFileCommand { get; }

        public RelayCommand OpenFileCommand { get; }

        public RelayCommand ShowCalculatorCommand { get; }

        public RelayCommand ShowAboutCommand { get; }

        public RelayCommand ShowHelpCommand { get; }

        public RelayCommand ShowExamplesCommand { get; }

        private ICommand? _goToSolnerexTrainingSessionWebSiteCommand;
        public ICommand GoToSolnerexTrainingSessionWebSiteCommand
        {
            get
            {
                // Created on first access; later reads return the same command instance.
                if (_goToSolnerexTrainingSessionWebSiteCommand == null)
                {
                    _goToSolnerexTrainingSessionWebSiteCommand = new RelayCommand(() =>
                    {
                        if (WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture.TwoLetterISOLanguageName == "fr")
                        {
                            // UseShellExecute lets the operating system open the address with the
                            // default handler, such as the browser.
                            Process.Start(new ProcessStartInfo("https://www.vendor.example/events/category/formation") { UseShellExecute = true });
                        }
                        else
                        {
                            Process.Start(new ProcessStartInfo("https://www.vendor.example/events/category/formation") { UseShellExecute = true });
                        }
                    });
                }
                return _goToSolnerexTrainingSessionWebSiteCommand;
            }
        }

        private ICommand _sendMailToSolnerexTrainingCommand;
        public ICommand SendMailToSolnerexTrainingCommand
        {
            get
            {
                if (_sendMailToSolnerexTrainingCommand == null)
                {
                    _sendMailToSolnerexTrainingCommand = new RelayCommand(() =>
                    {
                        var provider = new MailProvider();
                        // PrepareMail reports failure through its return value and an error text.
                        // On failure, a localized error dialog message carrying that text is sent.
                        if (!provider.PrepareMail(
                                "training@vendor.example",
                                "",
                                "",
                                icsFilePath: "", errorMessage: out string errorMessage))
                        {
                            ServiceLocator.Current.GetInstance<IMessenger>()
                                .Send(new OnErrorDialogMessage(SydeNo.Localisation.LocalizationProvider.Get("AnErrorOccured") + " : " + errorMessage));
                        }
                    });
                }

                return _sendMailToSolnerexTrainingCommand;
            }
        }

        /// <summary>
        /// Set only by the injection constructor. ShowKeysLicencesInformation needs it to be
        /// non-null.
        /// </summary>
        private IKeysLicencesInformationWizardViewModel KeysLicencesInformationWizardViewModel { get; set; }

        private ICommand? _showKeysLicencesInformationCommand;
        public ICommand ShowKeysLicencesInformationCommand
        {
            get
            {
                if (_showKeysLicencesInformationCommand == null)
                {
                    _showKeysLicencesInformationCommand = new RelayCommand<Window>(x =>
                    {
                        this.ShowKeysLicencesInformation(x);
                    });
                }

                return _showKeysLicencesInformationCommand;
            }
        }

        public void ShowKeysLicencesInformation(Window window)
        {
            // The close callback is installed only if none is set, so repeated openings keep a
            // single callback. When the wizard closes, it sends a RefreshMessage.
            if (this.KeysLicencesInformationWizardViewModel.CloseActionCallback == null)
            {
                this.KeysLicencesInformationWizardViewModel.CloseActionCallback = (x) =>
                {
                    ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
                };
            }

            // The wizard is shown by sending an open-dialog message that carries the owner window,
            // rather than by opening a window here.
            ServiceLocator.Current.GetInstance<IMessenger>()
                .Send(new OnOpenDialogMessage(this.KeysLicencesInformationWizardViewModel, window, true, true));
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Re-raises the computed members so bindings reread the recent-file lists, the language
        /// index and the licence data.
        /// </summary>
        public override void Refresh()
        {
            RaisePropertyChanged(nameof(RecentFiles));
            RaisePropertyChanged(nameof(FavoritesRecentFiles));
            RaisePropertyChanged(nameof(HasFavoritesVisibility));
            RaisePropertyChanged(nameof(ProgramLanguageIndex));
            RaisePropertyChanged(nameof(IsEvaluationLicence));
            RaisePropertyChanged(nameof(LicenceInformation));
        }

        /// <summary>
        /// Handler for SaveFavoritesMessage. It persists the provider's list, then notifies the
        /// list views that depend on favorites.
        /// </summary>
        private void SaveFavorites(SaveFavoritesMessage obj)
        {
            RecentFileListProvider.Save();
            RaisePropertyChanged(nameof(RecentFiles));
            RaisePropertyChanged(nameof(FavoritesRecentFiles));
            RaisePropertyChanged(nameof(HasFavoritesVisibility));
        }

        private void ChangeRecentFileFavorite(RecentFileViewModel obj)
        {
            // Setting IsFavorite sends SaveFavoritesMessage, which leads to SaveFavorites. The
            // list notifications are therefore raised both there and here.
            obj.IsFavorite = !obj.IsFavorite;
            RaisePropertyChanged(nameof(RecentFiles));
            RaisePropertyChanged(nameof(FavoritesRecentFiles));
            RaisePropertyChanged(nameof(HasFavoritesVisibility));
        }

        private void NewFile()
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new NewFileMessage());
        }

        private void OpenFile(string filePath)
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new OpenFileMessage(filePath));
        }

        private void ShowCalculator()
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new ChangeCurrentViewMessage(EnumView.Calculator));
        }

        private void ShowAbout()
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new ChangeCurrentViewMessage(EnumView.About));
        }

        private void ShowHelp()
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new ChangeCurrentViewMessage(EnumView.Help));
        }

        private void ShowExamples()
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new ShowExamplesMessage());
        }

        #endregion

        #region Internal Class
        /// <summary>
        /// Wraps one recent-file descriptor for display. Favorite and existence flags are read from
        /// and written to the descriptor itself.
        /// </summary>
        public class RecentFileViewModel : ViewModelBase, IRecentFile
        {
            private RecentFileDesc _rf;

            public string FileName { get; }

            public string ProjectPath => _rf.ProjectPath;

            public string Image { get; }

            public bool IsFavorite
            {
                get => _rf.IsFavorite;
                set
                {
                    _rf.IsFavorite = value;
                    // Every favorite change asks the welcome view model, through the messenger, to
                    // save the recent-file list.
                    ServiceLocator.Current.GetInstance<IMessenger>().Send(new SaveFavoritesMessage());
                    RaisePropertyChanged(nameof(IsFavorite));
                }
            }

            public bool StillExists { get => _rf.StillExists; set => _rf.StillExists = value; }

            public RecentFileViewModel(RecentFileDesc rf)
            {
                _rf = rf;
                // Derived once from the project path, for example a path ending in wall.scg gives
                // the name wall.
                FileName = Path.GetFileNameWithoutExtension(ProjectPath);
                Image = @"pack://application:,,,/Resources;component/Images/RetainingWall/wall.png";
            }
        }
        #endregion
    }

    /// <summary>
    /// Marker message with no data. RecentFileViewModel sends it whenever IsFavorite changes, and
    /// WelcomeViewModel handles it by saving favorites.
    /// </summary>
    public class SaveFavoritesMessage : MessageBase
    {

    }
}
