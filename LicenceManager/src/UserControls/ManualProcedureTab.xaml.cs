/*
 * Code-behind for the manual licence activation tab, which also serves as its own binding source.
 * The user saves a generated C2V file through a save dialog, then picks a V2C file and validates
 * it. Each step writes its outcome into shared flags and an error text that the view binds to. The
 * flags have plain setters, so every handler raises PropertyChanged by name after changing them.
 * When applying a V2C fails, one command prepares a mail with the error text and the V2C file
 * through the mail provider. Another command opens a localized PDF guide.
 */
using Microsoft.Win32;
using Providers.HaspAPI;
using Providers.Localization;
using Providers.Mail;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LicenceManager.UserControls
{
    /// <summary>
    /// Logique d'interaction pour ManualProcedureTab.xaml
    /// </summary>
    public partial class ManualProcedureTab : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Created on first access and then reused, so the bound command instance stays the same.
        /// </summary>
        private ICommand _openManualProcedureDocCommand;
        private ICommand _transferErrorToSupportCommand;
        /// <summary>
        /// Starts empty, so IsValidateEnabled is false until a file is chosen.
        /// </summary>
        private string _v2CFile = string.Empty;

        public ManualProcedureTab()
        {
            InitializeComponent();
            // The view's bindings resolve against this control's own properties.
            DataContext = this;
        }

        public MainWindow MainWindow { get; set; }

        /// <summary>
        /// These outcome properties raise no change event themselves; whoever sets them must call
        /// NotifyPropertyChanged with the matching name.
        /// </summary>
        public bool ShowSuccessfullMessage { get; private set; }

        public bool ShowErrorMessage { get; private set; }

        public string V2CActivationError { get; private set; }

        public ICommand OpenManualProcedureDocCommand
        {
            get
            {
                if (_openManualProcedureDocCommand == null)
                {
                    _openManualProcedureDocCommand = new Utils.RelayCommand(() =>
                    {
                        OpenManualProcedureDoc();
                    });
                }

                return _openManualProcedureDocCommand;
            }
        }

        public ICommand TransferErrorToSupportCommand
        {
            get
            {
                if (_transferErrorToSupportCommand == null)
                {
                    _transferErrorToSupportCommand = new Utils.RelayCommand(() =>
                    {
                        TransferErrorToSupport();
                    });
                }

                return _transferErrorToSupportCommand;
            }
        }

        public bool ShowTransferErrorToSupportButton { get; private set; }

        /// <summary>
        /// A case-insensitive suffix test, computed on each read, so it must be notified whenever
        /// the file changes. "Key.V2C" passes; "key.v2c.bak" does not.
        /// </summary>
        public bool IsValidateEnabled
        {
            get
            {
                return _v2CFile.ToLower().EndsWith(".v2c");
            }
        }

        public string V2CFile
        {
            get
            {
                return _v2CFile;
            }
            // Choosing a new file clears the previous outcome, so no old message stays shown
            // against it.
            set
            {
                _v2CFile = value;

                ShowSuccessfullMessage = false;
                ShowErrorMessage = false;
                ShowTransferErrorToSupportButton = false;
                V2CActivationError = string.Empty;
                NotifyPropertyChanged("V2CFile");
                NotifyPropertyChanged("ShowSuccessfullMessage");
                NotifyPropertyChanged("ShowErrorMessage");
                NotifyPropertyChanged("V2CActivationError");
                NotifyPropertyChanged("IsValidateEnabled");
                NotifyPropertyChanged("ShowTransferErrorToSupportButton");
            }
        }

        private void OpenManualProcedureDoc()
        {
            // Looks for Doc/<current language>/ManualDoc.pdf under the application folder; if the
            // file is absent, nothing happens.
            string documentationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Doc/" + LocalizationProvider.GetCurrentLanguage() + "/ManualDoc.pdf");
            if (File.Exists(documentationFile))
            {
                // Shell execution opens the PDF with the application registered for it rather than
                // trying to run it.
                Process.Start(new ProcessStartInfo(documentationFile) { UseShellExecute = true });
            }
        }

        private void TransferErrorToSupport()
        {
            string errorMessage;
            MailProvider mailProvider = new MailProvider();
            // The body fills the {0} of the ErrorV2CMail text with the current error, missing
            // texts become empty strings, and the selected V2C file is passed along. A false
            // result shows its error in a popup.
            if (!mailProvider.PrepareMail(string.Format(LocalizationProvider.Get("ErrorV2CMail") ?? "", V2CActivationError), LocalizationProvider.Get("ErrorV2CObject") ?? "", _v2CFile, out errorMessage))
            {
                Controls.PopUpWindow.Show(null, LocalizationProvider.Get("AnErrorOccured") + " : " + errorMessage, LocalizationProvider.Get("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void GenerateC2V_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "c2v file (*.c2v)|*.c2v";
            // A cancelled or closed dialog returns false or null, and then nothing is generated.
            if (saveFileDialog.ShowDialog() ?? false)
            {
                string errormessage;
                string c2v = new HaspProvider().GenerateC2V(out errormessage);

                // A null or empty C2V counts as failure, and no file is written.
                if (string.IsNullOrEmpty(c2v))
                {
                    ShowErrorMessage = true;
                    V2CActivationError = LocalizationProvider.Get("C2vGenerationFailed") + Environment.NewLine + errormessage;
                }
                else
                {
                    File.WriteAllText(saveFileDialog.FileName, c2v);
                    ShowErrorMessage = false;
                    V2CActivationError = string.Empty;
                }

                // The transfer button and success message belong to V2C validation, so generating
                // a C2V always hides them.
                ShowTransferErrorToSupportButton = false;
                ShowSuccessfullMessage = false;
                NotifyPropertyChanged("ShowTransferErrorToSupportButton");
                NotifyPropertyChanged("ShowSuccessfullMessage");
                NotifyPropertyChanged("ShowErrorMessage");
                NotifyPropertyChanged("V2CActivationError");
            }
        }

        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "v2c file (*.v2c)|*.v2c";
            if (openFileDialog.ShowDialog() ?? false)
            {
                V2CFile = openFileDialog.FileName;
		          NotifyPropertyChanged("IsValidateEnabled");
            }
        }

        private void ValidateV2C_Click(object sender, RoutedEventArgs e)
        {
            string errormessage;
            // Applies the file currently in V2CFile. On failure, the transfer button is shown so
            // the error and the file can be sent to support.
            if (!new HaspProvider().ActivateV2C(V2CFile, out errormessage))
            {
                ShowSuccessfullMessage = false;
                ShowErrorMessage = true;
                ShowTransferErrorToSupportButton = true;
                V2CActivationError = LocalizationProvider.Get("V2cApplicationFailed") + Environment.NewLine + errormessage;
            }
            else
            {
                ShowTransferErrorToSupportButton = false;
                ShowSuccessfullMessage = true;
                ShowErrorMessage = true;
                V2CActivationError = string.Empty;
            }

            NotifyPropertyChanged("ShowSuccessfullMessage");
            NotifyPropertyChanged("ShowErrorMessage");
            NotifyPropertyChanged("V2CActivationError");
            NotifyPropertyChanged("ShowTransferErrorToSupportButton");
        }

        /// <summary>
        /// A selection change clears every outcome message and the error text.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ShowSuccessfullMessage = false;
            ShowErrorMessage = false;
            V2CActivationError = string.Empty;
            ShowTransferErrorToSupportButton = false;

            NotifyPropertyChanged("ShowSuccessfullMessage");
            NotifyPropertyChanged("ShowErrorMessage");
            NotifyPropertyChanged("V2CActivationError");
            NotifyPropertyChanged("ShowTransferErrorToSupportButton");
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Callers here pass names explicitly, and the names must match the property names exactly
        /// for the bindings to refresh.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
