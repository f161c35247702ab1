/*
 * Runs a set of licensing environment checks through HaspProvider and exposes each outcome as
 * bindable flags and messages, with the control as its own DataContext. RunDiagnostic does the LDK
 * version check, two port checks and an EMS URL check on a BackgroundWorker, writing values
 * without notifying. It then raises all change notifications together when the worker completes.
 * Most Show* properties are ANDed with HasRunDiagnostic, so nothing appears until a first run has
 * finished. Three commands open the runtime download link, open a fixed web page, or register an
 * address with the EMS through the provider and then start a new diagnostic.
 */
using LicenceManager.Utils;
using Providers.HaspAPI;
using Providers.Localization;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LicenceManager.UserControls
{
    /// <summary>
    /// Logique d'interaction pour DiagnosticTab.xaml
    /// </summary>
    public partial class DiagnosticTab : UserControl, INotifyPropertyChanged
    {
        public DiagnosticTab()
        {
            InitializeComponent();

            DataContext = this; ;
            // Empty strings, so the version texts bind to blank rather than null before the first
            // diagnostic.
            LDKVersionStr = string.Empty;
            LDKVersionNotOkStr = string.Empty;
        }

        public MainWindow MainWindow { get; set; }

        private ICommand _downloadLDKCommand;
        public ICommand DownloadLDKCommand
        {
            get
            {
                // Created on first access and cached, so every binding to this property gets the
                // same command instance.
                if (_downloadLDKCommand == null)
                    _downloadLDKCommand = new RelayCommand(() =>
                    {
                        // UseShellExecute lets the system open the URL with its default handler;
                        // the URL is the RunTimeUrl app setting, read when the command executes.
                        Process.Start(new ProcessStartInfo(LDKDownloadLink) { UseShellExecute = true });
                    });

                return _downloadLDKCommand;
            }
        }

        private ICommand _goToSolnerexWebPageLicenceCommand;
        public ICommand GoToSolnerexWebPageLicenceCommand
        {
            get
            {
                if (_goToSolnerexWebPageLicenceCommand == null)
                    _goToSolnerexWebPageLicenceCommand = new RelayCommand(() =>
                    {
                        Process.Start(new ProcessStartInfo(SolnerexWebPageLicence) { UseShellExecute = true });
                    });

                return _goToSolnerexWebPageLicenceCommand;
            }
        }

        private ICommand _addSolnerexAddressCommand;
        public ICommand AddSolnerexAddressCommand
        {
            get
            {
                if (_addSolnerexAddressCommand == null)
                    _addSolnerexAddressCommand = new RelayCommand(() =>
                    {
                        // The provider call runs on a worker thread; the result properties are
                        // written there and announced only in RunWorkerCompleted.
                        var bw = new BackgroundWorker();
                        bw.DoWork += (a, b) =>
                        {
                            if (MainWindow != null)
                                MainWindow.IsLoading = true;

                            var haspProvider = new HaspProvider();

                            string error;
                            haspProvider.AddSolnerexAdressToEMS(out error);
                            // Success is judged by the out error text alone: any non-empty text is
                            // shown, followed by a localized note on a new line.
                            if (!string.IsNullOrEmpty(error))
                            {
                                AddSolnerexAddressErrorMessage = error + Environment.NewLine + LocalizationProvider.Get("CannotUpdateEMSForSolnerexAddress");
                                ShowAddSolnerexAdressErrorMessage = true;
                            }
                            else
                            {
                                AddSolnerexAddressErrorMessage = "";
                                ShowAddSolnerexAdressErrorMessage = false;
                            }
                        };
                        bw.RunWorkerCompleted += (a, b) =>
                        {
                            if (MainWindow != null)
                                MainWindow.IsLoading = false;

                            NotifyPropertyChanged("AddSolnerexAddressErrorMessage");
                            NotifyPropertyChanged("ShowAddSolnerexAdressErrorMessage");
                            // Starts a fresh diagnostic once the registration worker has finished.
                            RunDiagnostic();
                        };

                        bw.RunWorkerAsync();
                    });

                return _addSolnerexAddressCommand;
            }
        }

        /// <summary>
        /// Set when the first RunDiagnostic worker completes and never cleared; it gates the Show*
        /// getters below.
        /// </summary>
        public bool HasRunDiagnostic { get; private set; }
        public bool IsPort1947Opened { get; private set; }
        public bool IsPort8443Opened { get; private set; }
        public bool IsLDKVersionInstalledOk { get; private set; }
        /// <summary>
        /// Public setter, unlike its neighbours; RunDiagnostic sets it false only when the provider
        /// reports an error and returns "-1" as the version.
        /// </summary>
        public bool IsLDKFound { get; set; }
        public string LDKVersionStr { get; private set; }
        public string LDKVersionNotOkStr { get; private set; }

        public string LDKDownloadLink
        {
            get
            {
                // Null when the RunTimeUrl key is absent from appSettings.
                return ConfigurationManager.AppSettings.Get("RunTimeUrl");
            }
        }
        public string SolnerexWebPageLicence
        {
            get
            {
                return "https://www.vendor.example/logiciels/faqs/home/licenses";
            }
        }
        public bool ShowLDKVersionNotOkStr { get; private set; }
        public bool ShowLDKVersionErrorMessage
        {
            get
            {
                // The worker writes the backing flag; the getter adds the HasRunDiagnostic gate so
                // the view hides the message until a run completes.
                return _showLDKVersionErrorMessage && HasRunDiagnostic;
            }
        }


        private bool _showLDKVersionErrorMessage;

        public bool ShowLDKVersionStr
        {
            get
            {
                return _showLDKVersionStr && HasRunDiagnostic;
            }
        }

        private bool _showLDKVersionStr;

        public string LDKVersionErrorMessage { get; private set; }
        public string Port1947ErrorMessage { get; private set; }
        public bool ShowPort1947OpenedErrorMessage
        {
            get
            {
                return _showPort1947OpenedErrorMessage && HasRunDiagnostic;
            }
        }

        private bool _showPort1947OpenedErrorMessage;

        public bool ShowPort1947Opened
        {
            get
            {
                return _showPort1947Opened && HasRunDiagnostic;
            }
        }

        private bool _showPort1947Opened;

        public string Port8443ErrorMessage { get; private set; }
        public bool ShowPort8443OpenedErrorMessage
        {
            get
            {
                return _showPort8443OpenedErrorMessage && HasRunDiagnostic;
            }
        }

        private bool _showPort8443OpenedErrorMessage;

        public bool ShowPort8443Opened
        {
            get
            {
                return _showPort8443Opened && HasRunDiagnostic;
            }
        }

        private bool _showPort8443Opened;

        public bool SolnerexAdressOk { get; private set; }
        public string SolnerexAdressErrorMessage { get; private set; }
        public bool ShowsolnerexAdressErrorMessage
        {
            get
            {
                return _showsolnerexAdressErrorMessage && HasRunDiagnostic;
            }
        }

        private bool _showsolnerexAdressErrorMessage;

        public bool ShowSolnerexAdress
        {
            get
            {
                return _showSolnerexAdress && HasRunDiagnostic;
            }
        }
        private bool _showSolnerexAdress;

        public string AddSolnerexAddressErrorMessage { get; private set; }

        public bool ShowAddSolnerexAdressErrorMessage { get; private set; }


        #region Event
        private void RunDiagnosticButton_Click(object sender, RoutedEventArgs e)
        {
            // A diagnostic the user asks for clears the last registration error.
            ShowAddSolnerexAdressErrorMessage = false;
            RunDiagnostic();
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Shows the loading indicator before the worker starts. RunWorkerCompleted hides it,
        /// including after the early return when the LDK is not found.
        /// </summary>
        private void RunDiagnostic()
        {
            //Mise à jour de l'affichage
            if (MainWindow != null)
                MainWindow.IsLoading = true;

            var bw = new BackgroundWorker();
            bw.DoWork += (a, b) =>
            {
                var haspProvider = new HaspProvider();

                //Vérification du LDK
                string ldkVersionStr = haspProvider.GetLDKVersion(out string haspGetCommunicationErrorMessage);
                // An empty error text means the provider answered, whatever version string it
                // returned; only then is the version compared and shown.
                if (string.IsNullOrEmpty(haspGetCommunicationErrorMessage))
                {
                    string ldkVersionExpectedStr = ConfigurationManager.AppSettings.Get("LDKVersion");
                    // The installed version passes when it is at or after the configured
                    // "LDKVersion" value, compared component by component when both parse as
                    // versions and under string.Compare otherwise. A null installed version sorts
                    // before any text, so it fails.
                    IsLDKVersionInstalledOk = CompareVersions(ldkVersionStr, ldkVersionExpectedStr) >= 0;

                    // A successful version read counts as the LDK being found even when the
                    // version is too old; IsLDKVersionInstalledOk carries that second result.
                    IsLDKFound = true;
                    _showLDKVersionStr = true;
                    _showLDKVersionErrorMessage = false;

                    LDKVersionErrorMessage = string.Empty;
                    // The localized format receives the installed version as its first argument
                    // and the configured expected version as its second.
                    LDKVersionStr = String.Format(LocalizationProvider.Get("LDKVersionCheckStr"), ldkVersionStr, ldkVersionExpectedStr);
                    if (!IsLDKVersionInstalledOk)
                        LDKVersionNotOkStr = LocalizationProvider.Get("LDKAvailableAtAddress");
                    else
                        LDKVersionNotOkStr = "";
                }
                else
                {
                    LDKVersionErrorMessage = haspGetCommunicationErrorMessage;
                    _showLDKVersionErrorMessage = true;
                    // A failed read also marks the version as not OK, so the view never shows a
                    // pass left over from an earlier run.
                    IsLDKVersionInstalledOk = false;
                    _showLDKVersionStr = false;

                    LDKVersionStr = string.Empty;
                    LDKVersionNotOkStr = "";

                    // A "-1" version together with an error marks the LDK as not found and ends
                    // the work early. The port and EMS checks are skipped and keep the values from
                    // any earlier run, while RunWorkerCompleted still fires and notifies them.
                    if (ldkVersionStr == "-1")
                    {
                        IsLDKFound = false;
                        return;
                    }
                    else
                        IsLDKFound = true;
                }

                //Port 1947
                IsPort1947Opened = haspProvider.CheckPortOpen("127.0.0.1", 1947, out string errorPort1947);
                if (string.IsNullOrEmpty(errorPort1947))
                {
                    Port1947ErrorMessage = string.Empty;
                    _showPort1947OpenedErrorMessage = false;
                    _showPort1947Opened = true;
                }
                else
                {
                    // Port failures get the provider's text plus a localized line advising the
                    // user to contact the network administrator.
                    Port1947ErrorMessage = errorPort1947 + Environment.NewLine + LocalizationProvider.Get("ContactNetworkAdministrator");
                    _showPort1947OpenedErrorMessage = true;
                    _showPort1947Opened = false;
                }

                //Port 8443
                IsPort8443Opened = haspProvider.CheckPortOpen("activation.vendor.example", 8443, out string errorPort8443);
                if (string.IsNullOrEmpty(errorPort8443))
                {
                    Port8443ErrorMessage = string.Empty;
                    _showPort8443OpenedErrorMessage = false;
                    _showPort8443Opened = true;
                }
                else
                {
                    Port8443ErrorMessage = errorPort8443 + Environment.NewLine + LocalizationProvider.Get("ContactNetworkAdministrator");
                    _showPort8443OpenedErrorMessage = true;
                    _showPort8443Opened = false;
                }

                //EMS Url
                SolnerexAdressOk = haspProvider.CheckEMSUrl(out string errorAdress);
                if (string.IsNullOrEmpty(errorAdress))
                {
                    SolnerexAdressErrorMessage = string.Empty;
                    _showsolnerexAdressErrorMessage = false;
                    _showSolnerexAdress = true;
                }
                else
                {
                    SolnerexAdressErrorMessage = errorAdress;
                    _showsolnerexAdressErrorMessage = true;
                    _showSolnerexAdress = false;
                }
            };
            bw.RunWorkerCompleted += (a, b) =>
            {
                //Mise à jour de l'affichage
                if (MainWindow != null)
                    MainWindow.IsLoading = false;

                // Set before the notifications, so the gated Show* getters already see true when
                // the view reads them again.
                HasRunDiagnostic = true;
                // These names must match the property identifiers exactly, including the
                // "Showsolnerex" and "Adress" spellings. A mismatch means the view silently keeps
                // its old value.
                NotifyPropertyChanged("HasRunDiagnostic");

                NotifyPropertyChanged("SolnerexWebPageLicence");
                NotifyPropertyChanged("IsLDKFound");

                //LDK Version
                NotifyPropertyChanged("LDKVersionErrorMessage");
                NotifyPropertyChanged("LDKVersionStr");
                NotifyPropertyChanged("LDKVersionNotOkStr");
                NotifyPropertyChanged("ShowLDKVersionNotOkStr");
                NotifyPropertyChanged("ShowLDKVersionErrorMessage");
                NotifyPropertyChanged("ShowLDKVersionStr");
                NotifyPropertyChanged("IsLDKVersionInstalledOk");

                //Port 1947
                NotifyPropertyChanged("IsPort1947Opened");
                NotifyPropertyChanged("Port1947ErrorMessage");
                NotifyPropertyChanged("ShowPort1947OpenedErrorMessage");
                NotifyPropertyChanged("ShowPort1947Opened");

                //Port 8443
                NotifyPropertyChanged("IsPort8443Opened");
                NotifyPropertyChanged("Port8443ErrorMessage");
                NotifyPropertyChanged("ShowPort8443OpenedErrorMessage");
                NotifyPropertyChanged("ShowPort8443Opened");

                //EMS Url
                NotifyPropertyChanged("SolnerexAdressOk");
                NotifyPropertyChanged("ShowSolnerexAdress");
                NotifyPropertyChanged("ShowsolnerexAdressErrorMessage");
                NotifyPropertyChanged("SolnerexAdressErrorMessage");
                NotifyPropertyChanged("AddSolnerexAddressErrorMessage");
                // The registration result is announced here too, so the false value set without
                // notification in RunDiagnosticButton_Click reaches the view once the run
                // completes.
                NotifyPropertyChanged("ShowAddSolnerexAdressErrorMessage");
            };

            bw.RunWorkerAsync();
        }

        /// <summary>
        /// When both strings parse as System.Version, "8.21" against "8.3" gives 1 because 21 &gt;
        /// 3, where a string comparison would order "8.21" first. A single number such as "8" does
        /// not parse as a Version, so it goes to the string comparison. There a missing expected
        /// setting (null) sorts before any text, letting any non-null installed version pass.
        /// </summary>
        private static int CompareVersions(string installed, string expected)
        {
            if (Version.TryParse(installed, out Version installedVersion) && Version.TryParse(expected, out Version expectedVersion))
                return installedVersion.CompareTo(expectedVersion);
            return string.Compare(installed, expected);
        }

        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every caller in this class passes an explicit name, so the CallerMemberName default is
        /// not used here.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
