/*
 * Provides an about view with three things: the product version read from the running executable,
 * the licensed customer name taken from the service locator, and a command that opens a web page
 * in the language of the current UI culture. Refresh raises change notifications again for the two
 * read-only values so that bound controls re-read them.
 */
using CommonServiceLocator;

using GalaSoft.MvvmLight.Command;

using ScageBusinessLibrary;

using System.Diagnostics;
using System.Reflection;
using System.Windows.Input;

using SydeNo.Licence;
using SydeNo.ViewModels;

using WPFLocalizeExtension.Engine;

namespace ViewModels.ViewModel.About
{
    public class AboutViewModel : UndoableDataVm<IScageFile>, IAboutViewModel
    {
        private ICommand _goToSolnerexWebsiteCommand;
        public AboutViewModel(IScageFile context) : base(context)
        {
        }

        public override void Refresh()
        {
            base.Refresh();
            this.RaisePropertyChanged(nameof(this.Version));
            this.RaisePropertyChanged(nameof(this.LicenceInformation));
        }

        public ICommand GoToSolnerexWebsiteCommand
        {
            get
            {
                // The command is created on the first read and reused afterwards, so every binding
                // gets the same instance.
                if (_goToSolnerexWebsiteCommand == null)
                {
                    _goToSolnerexWebsiteCommand = new RelayCommand(GoToSolnerexWebsite);
                }

                return _goToSolnerexWebsiteCommand;
            }
        }

        private void GoToSolnerexWebsite()
        {
            // Only a culture whose two-letter code is "fr" opens the first page, and every other
            // language opens the English one.
            if (LocalizeDictionary.Instance.Culture.TwoLetterISOLanguageName == "fr")
            {
                // UseShellExecute lets the operating system open the address with its default
                // handler instead of trying to run it as an executable.
                Process.Start(new ProcessStartInfo("http://www.vendor.example") { UseShellExecute = true });
            }
            else
            {
                Process.Start(new ProcessStartInfo("http://www.vendor.example/en") { UseShellExecute = true });
            }
        }

        public string Version
        {
            get
            {
                // The version is read afresh on each get, from the file version info of the entry
                // assembly rather than of this library's assembly.
                var assemblyLocation = Assembly.GetEntryAssembly().Location;
                var version = FileVersionInfo.GetVersionInfo(assemblyLocation).ProductVersion;
                return version;
            }
        }

        public string LicenceInformation
        {
            get
            {
                var licenceProvider = ServiceLocator.Current.GetInstance<ILicenceProvider>();
                return licenceProvider.CustomerName;
            }
        }
    }
}
