/*
 * Lets the user type a product key, checks its shape as they type, and submits it to
 * HaspProvider.ActivateKey on a BackgroundWorker. The control is its own DataContext, so its
 * properties are the binding source. The key setter hides any earlier result message. The worker's
 * completion handler raises change notifications for the result flags and message after the
 * provider call returns.
 */
using Providers.HaspAPI;
using Providers.Localization;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace LicenceManager.UserControls
{
    /// <summary>
    /// Logique d'interaction pour AutomaticLicenceActivationTab.xaml
    /// </summary>
    public partial class AutomaticLicenceActivationTab : UserControl, INotifyPropertyChanged
    {
        public AutomaticLicenceActivationTab()
        {
            InitializeComponent();
            DataContext = this;
        }

        public MainWindow MainWindow { get; set; }

        private string _productKey = string.Empty;

        public string ProductKey
        {
            get
            {
                return _productKey;
            }
            set
            {
                _productKey = value;
                // Editing the key hides the previous outcome, and both flags stay false until the
                // next activation finishes.
                ShowSuccessfullMessage = false;
                ShowErrorMessage = false;

                NotifyPropertyChanged("ProductKey");
                NotifyPropertyChanged("ShowSuccessfullMessage");
                NotifyPropertyChanged("ShowErrorMessage");
                // IsProductKeyValid has no setter and is computed from ProductKey, so it must be
                // raised again here for the view to re-evaluate it.
                NotifyPropertyChanged("IsProductKeyValid");
            }
        }

        public bool IsProductKeyValid
        {
            get
            {
                // Accepts exactly five alphanumeric groups of 8, 4, 4, 4 and 12 characters joined
                // by hyphens, anchored at both ends. A 36-character key of that shape matches; one
                // with a trailing space or a missing group does not.
                return Regex.Match(ProductKey, "^[a-zA-Z0-9]{8}-[a-zA-Z0-9]{4}-[a-zA-Z0-9]{4}-[a-zA-Z0-9]{4}-[a-zA-Z0-9]{12}$").Success;
            }
        }

        public string LicenceActivationErrorMessage { get; private set; }
        public bool ShowSuccessfullMessage { get; private set; }
        public bool ShowErrorMessage { get; private set; }

        #region Events
        private void ActivateProductKey_Click(object sender, RoutedEventArgs e)
        {
            var haspProvider = new HaspProvider();

            //Mise à jour de l'affichage
            if (MainWindow != null)
                MainWindow.IsLoading = true;

            // DoWork writes the flags and message on a worker thread without notifying. The
            // notifications are raised in RunWorkerCompleted, which BackgroundWorker raises on the
            // context that started it, here the UI thread.
            var bw = new BackgroundWorker();
            bw.DoWork += (x, y) =>
            {
                //Activation de la clé
                if (!haspProvider.ActivateKey(ProductKey, out string haspActivateKeyErrorMessage))
                {
                    //Echec
                    ShowErrorMessage = true;
                    ShowSuccessfullMessage = false;

                    // The localized failure text comes first, then the provider's own error on a
                    // new line.
                    LicenceActivationErrorMessage = LocalizationProvider.Get("AutomaticLicenceActivationFailed") + Environment.NewLine + haspActivateKeyErrorMessage;
                }
                else
                {
                    //Réussite
                    ShowErrorMessage = false;
                    ShowSuccessfullMessage = true;

                    LicenceActivationErrorMessage = string.Empty;
                }
            };
            bw.RunWorkerCompleted += (x, y) =>
            {
                NotifyPropertyChanged("ShowSuccessfullMessage");
                NotifyPropertyChanged("LicenceActivationErrorMessage");
                NotifyPropertyChanged("ShowErrorMessage");
                NotifyPropertyChanged("IsProductKeyValid");

                //Mise à jour de l'affichage
                if (MainWindow != null)
                    MainWindow.IsLoading = false;
            };

            bw.RunWorkerAsync();
        }
        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
