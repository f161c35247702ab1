/*
 * Loads the locally installed licences from HaspProvider and wraps each ILicence in a
 * LicenceViewModel for the bound Licences collection. It can also ask the provider for the update
 * status of those licences. The constructor does a first load synchronously and then starts an
 * update check. After that, Reload and the update check run on BackgroundWorkers, keeping raw
 * results in _licences and announcing changes on completion. Once an update check has been
 * started, every later Reload repeats it in the same worker.
 */
using LicenceManager.ViewModels;
using Providers.Business;
using Providers.HaspAPI;
using Providers.Localization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace LicenceManager.UserControls
{
    /// <summary>
    /// Logique d'interaction pour LicenceListingTab.xaml
    /// </summary>
    public partial class LicenceListingTab : UserControl, INotifyPropertyChanged
    {
        public LicenceListingTab()
        {
            InitializeComponent();
            DataContext = this;

            // Runs on the UI thread during construction; MainWindow is not set yet, so no loading
            // indicator is shown for this first load.
            ReloadSync();
            EndReloadSync();

            CheckForUpdate();
        }

        public MainWindow MainWindow { get; set; }

        private List<ILicence> _licences { get; set; }

        public ObservableCollection<ILicenceViewModel> Licences { get; private set; }
        /// <summary>
        /// IsAnyLicence and IsNoLicence are both false when the load failed, so the error view can
        /// show instead of either.
        /// </summary>
        public bool IsAnyLicence => Licences != null && Licences.Count > 0 && !IsAnyError;
        public bool IsNoLicence => (Licences == null || Licences.Count == 0) && !IsAnyError;
        public bool IsAnyError { get; private set; }
        public string Error { get; private set; }

        public bool IsAnyUpdateError { get; private set; }
        public string UpdateError { get; private set; }

        public void Reload()
        {
            //Mise à jour de l'affichage
            if (MainWindow != null)
                MainWindow.IsLoading = true;

            var bw = new BackgroundWorker();
            bw.DoWork += (a, b) =>
            {
                ReloadSync();
                // Repeats the update check after reloading, since ReloadSync replaces _licences
                // and clears the update error.
                if (_hasAskedUpdate)
                    CheckForUpdateSync();
            };
            bw.RunWorkerCompleted += (a, b) =>
            {
                // The update end step runs before EndReloadSync; both announce Licences, and
                // EndReloadSync then raises the load error properties.
                if (_hasAskedUpdate)
                    EndCheckForUpdateSync();

                EndReloadSync();

                //Mise à jour de l'affichage
                if (MainWindow != null)
                    MainWindow.IsLoading = false;
            };
            bw.RunWorkerAsync();
        }

        private void EndReloadSync()
        {
            NotifyPropertyChanged("Licences");
            NotifyPropertyChanged("IsAnyLicence");
            NotifyPropertyChanged("IsNoLicence");
            NotifyPropertyChanged("IsAnyError");
            NotifyPropertyChanged("Error");
            NotifyPropertyChanged("IsAnyUpdateError");
            NotifyPropertyChanged("UpdateError");
        }
        private void ReloadSync()
        {
            //Chargement des licences
            var haspProvider = new HaspProvider();
            _licences = haspProvider.GetLocalLicences(out string haspGetErrorMessage);

            Licences = new ObservableCollection<ILicenceViewModel>();

            // A null list is the provider's failure signal; an empty list is a successful load
            // with no licences.
            if (_licences == null)
            {
                IsAnyError = true;
                Error = LocalizationProvider.Get("ErrorOccured") + " : " + Environment.NewLine + haspGetErrorMessage;
            }
            else
            {
                IsAnyError = false;
                Error = string.Empty;

                _licences.ForEach(x =>
                {
                    Licences.Add(new LicenceViewModel(x));
                });
            }

            // Each load resets the update error, so an old update failure does not outlive the
            // list it described.
            IsAnyUpdateError = false;
            UpdateError = string.Empty;
        }

        private bool _hasAskedUpdate;
        private void CheckForUpdate()
        {
            // With no licences there is no check, and _hasAskedUpdate stays as it was, so a later
            // Reload will not start checking on its own.
            if (_licences == null || _licences.Count == 0)
                return;

            //Mise à jour de l'affichage
            if (MainWindow != null)
                MainWindow.IsLoading = true;

            _hasAskedUpdate = true;
            var bw = new BackgroundWorker();
            bw.DoWork += (x, y) =>
            {
                CheckForUpdateSync();
            };
            bw.RunWorkerCompleted += (a, b) =>
            {
                EndCheckForUpdateSync();

                //Mise à jour de l'affichage
                if (MainWindow != null)
                    MainWindow.IsLoading = false;

            };
            bw.RunWorkerAsync();
        }

        private void CheckForUpdateSync()
        {
            var haspProvider = new HaspProvider();

            //Vérification des informations de mise à jour
            var status = haspProvider.CheckLicencesUpdateStatus(_licences, out string haspCheckErrorMessage);
            // Only the boolean result decides success; the error text sits between a localized
            // header and a line asking the user to contact support.
            if (!status)
            {
                IsAnyUpdateError = true;
                UpdateError = LocalizationProvider.Get("ErrorOccuredDuringUpdateInformationRevoery") + " : " + Environment.NewLine + haspCheckErrorMessage + Environment.NewLine + LocalizationProvider.Get("ContactSupport");
            }
            else
            {
                IsAnyUpdateError = false;
                UpdateError = string.Empty;
            }
        }

        private void EndCheckForUpdateSync()
        {
            // The view models are rebuilt from _licences after the check, so they are created from
            // the licence objects as they stand once the provider call has returned.
            Licences = new ObservableCollection<ILicenceViewModel>();
            _licences?.ForEach(x =>
            {
                Licences.Add(new LicenceViewModel(x));
            });

            NotifyPropertyChanged("Licences");
            NotifyPropertyChanged("IsAnyLicence");
            NotifyPropertyChanged("IsNoLicence");
            NotifyPropertyChanged("IsAnyUpdateError");
            NotifyPropertyChanged("UpdateError");
        }
        private void UpdateButton_Click(object sender, RoutedEventArgs e)
        {
            CheckForUpdate();
        }

        private void ReloadButton_Click(object sender, RoutedEventArgs e)
        {
            Reload();
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
