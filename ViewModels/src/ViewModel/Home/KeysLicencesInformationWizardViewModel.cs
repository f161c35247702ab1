/*
 * Shows the licence keys known to the licence provider in a fixed-size dialog with a single close
 * button, and lets the user pick a key, reload the list, mail the key details, start an external
 * licence tool or open a help page. Load fills the list and the current key from the provider and
 * asks the provider to reload only when it holds no licences. Choosing a key logs in with it and
 * writes its id to the option file. The displayed strings are computed on read, so the view sees a
 * change only after Refresh raises notifications for them.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Providers.Files;
using Providers.Mail;
using ScageBusinessLibrary.Options;
using SydeNo.Licence;
using SydeNo.Localisation;
using SydeNo.ViewModels;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Home
{
	public class KeysLicencesInformationWizardViewModel :
		UndoRedoVm, IKeysLicencesInformationWizardViewModel
	{
		#region Fields
		private ILicence _selectedLicenceKey;
		private ICommand _refreshLicenceKeysCommand;
		private ICommand _sendInformationByEmailCommand;
		private ICommand _openLicenceManagerSolnerexCommand;
		private ICommand _visitFAQLicensesCommand;
		#endregion

		#region Properties
		public ObservableCollection<ILicence> LicenceKeys { get; private set; }

		/// <summary>
		/// Selecting a key logs in with it, saves its id in the option file at its destination
		/// path, then refreshes the bindings; a null value is ignored, so clearing the selection in
		/// the view keeps the previous key.
		/// </summary>
		public ILicence SelectedLicenceKey
		{
			get { return _selectedLicenceKey; }
			set
			{
				if (value == null)
					return;
				var keyProvider =
					ServiceLocator.Current.GetInstance<ILicenceProvider>();
				_selectedLicenceKey = value;
				keyProvider.LogIn(value);

				var _optionFile = ServiceLocator.Current.GetInstance<IOptionFile>();
				_optionFile.SelectedKey = _selectedLicenceKey.KeyId;
				SerializerExtensions.Serialize<ISerializerProxy<IOptionFile>, IOptionFile>(_optionFile.GetSerializerProxy(), _optionFile.DestPath);


				Refresh();
			}
		}

		/// <summary>
		/// These read-only strings show "-" when no key is selected, so the view never binds to a
		/// null key.
		/// </summary>
		public string LicenceInformation =>
			SelectedLicenceKey == null ? "-" : SelectedLicenceKey.CustomerName;

		public string KeyId => SelectedLicenceKey == null ? "-" : SelectedLicenceKey.KeyId;

		public string HostedOnMachine => SelectedLicenceKey == null ? "-" : SelectedLicenceKey?.HostName;

		/// <summary>
		/// Also shows "-" for a key without an expiration date; otherwise the date is written in
		/// the current culture's short format.
		/// </summary>
		public string ExpirationDate =>
			SelectedLicenceKey == null || !SelectedLicenceKey.HasExpirationDate ? "-" :
			SelectedLicenceKey?.ExpirationDate.ToShortDateString();

		/// <summary>
		/// True when the last provider reload returned a non-empty message.
		/// </summary>
		public bool HasErrors { get; private set; }

		/// <summary>
		/// Each command is created on first access and the same instance is returned afterwards.
		/// </summary>
		public ICommand RefreshLicenceKeysCommand
		{
			get
			{
				if (_refreshLicenceKeysCommand == null)
					_refreshLicenceKeysCommand = new RelayCommand(() => RefreshLicenceKeys());
				return _refreshLicenceKeysCommand;
			}
		}

		public ICommand SendInformationByEmailCommand
		{
			get
			{
				if (_sendInformationByEmailCommand == null)
					_sendInformationByEmailCommand = new RelayCommand(() => SendInformationByEmail());
				return _sendInformationByEmailCommand;
			}
		}

		public ICommand OpenLicenceManagerSolnerexCommand
		{
			get
			{
				if (_openLicenceManagerSolnerexCommand == null)
					_openLicenceManagerSolnerexCommand = new RelayCommand(() => OpenLicenceManagerSolnerex());
				return _openLicenceManagerSolnerexCommand;
			}
		}

		public ICommand VisitFAQLicensesCommand
		{
			get
			{
				if (_visitFAQLicensesCommand == null)
					_visitFAQLicensesCommand = new RelayCommand(() => VisitFAQLicenses());
				return _visitFAQLicensesCommand;
			}
		}
		#endregion

		#region IHandleWindow properties
		public string Title => LocalizationProvider.Get("KeysLicencesInformation");

		public string OkText => LocalizationProvider.Get("Close");

		/// <summary>
		/// Empty captions for yes, no and cancel; only the OK button is requested below.
		/// </summary>
		public string YesText => "";

		public string NoText => "";

		public string CancelText => "";

		/// <summary>
		/// Minimum sizes equal the initial sizes, so the dialog cannot be made smaller than 600 by
		/// 440.
		/// </summary>
		public double Width => 600;

		public double MinWidth => 600;

		public double Height => 440;

		public double MinHeight => 440;

		public bool IsOpened { get; set; }

		public MessageBoxButton? MessageBoxButton => System.Windows.MessageBoxButton.OK;
		public System.Action<MessageBoxResult> CloseActionCallback { get; set; }
		#endregion

		#region Private methods
		/// <summary>
		/// Unlike Load, this always reloads from the provider; on error the list and selection are
		/// cleared. The backing field is set directly, so this reload neither logs in again nor
		/// rewrites the option file.
		/// </summary>
		private void RefreshLicenceKeys()
		{
			ILicenceProvider licenceProvider = ServiceLocator.Current.GetInstance<ILicenceProvider>();

			licenceProvider.RefreshLicences(out string message);

			HasErrors = !string.IsNullOrEmpty(message);

			if (!HasErrors)
			{
				LicenceKeys = new ObservableCollection<ILicence>(licenceProvider.Licences);
				_selectedLicenceKey = licenceProvider.CurrentLicence;
			}
			else
			{
				LicenceKeys = new ObservableCollection<ILicence>();
				_selectedLicenceKey = null;
			}

			Refresh();
		}

		/// <summary>
		/// The localized template receives key id, host, expiration date and customer name as
		/// arguments 0 to 3; with no selection these are null and format as empty text. If the mail
		/// cannot be prepared, an error dialog message carrying the returned status text is sent.
		/// </summary>
		private void SendInformationByEmail()
		{
			MailProvider mail = new MailProvider();
			if (!mail.PrepareMail("support@licensing.example",
				string.Format(LocalizationProvider.Get("LicenceKeysMailContent") ?? "", _selectedLicenceKey?.KeyId, _selectedLicenceKey?.HostName, _selectedLicenceKey?.ExpirationDate, _selectedLicenceKey?.CustomerName), LocalizationProvider.Get("LicenceKeysMailHeader") ?? "",
				"", out string stat))
				ServiceLocator.Current.GetInstance<IMessenger>()
					.Send(new OnErrorDialogMessage(LocalizationProvider.Get("AnErrorOccured") + " : " + stat));
		}

		private void OpenLicenceManagerSolnerex()
		{
			// CodeBase is a file URI; when the resulting directory starts with the six characters
			// file:\ they are removed, so file:\C:\App becomes C:\App before the tool path is
			// appended.
			string pathToSolnerexApp = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
			if (pathToSolnerexApp.StartsWith(@"file:\"))
				pathToSolnerexApp = pathToSolnerexApp.Substring(6);
			System.Diagnostics.Process.Start($"{pathToSolnerexApp}\\LMT\\LM Solnerex.exe");
		}

		private void VisitFAQLicenses()
		{
			// UseShellExecute lets the shell open the address in the default browser instead of
			// treating it as an executable.
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://www.software-vendor.example/faqs/licenses") { UseShellExecute = true });
		}
		#endregion

		public void Close()
		{
		}

		/// <summary>
		/// Reuses licences the provider already holds and triggers a provider reload only when it
		/// has none.
		/// </summary>
		public void Load(Window window)
		{
			ILicenceProvider licenceProvider =
				ServiceLocator.Current.GetInstance<ILicenceProvider>();

			if (licenceProvider.Licences == null || licenceProvider.Licences.Count == 0)
			{
				licenceProvider.RefreshLicences(out string message);

				HasErrors = !string.IsNullOrEmpty(message);

				if (!HasErrors)
				{
					LicenceKeys = new ObservableCollection<ILicence>(licenceProvider.Licences);
					_selectedLicenceKey = licenceProvider.CurrentLicence;
				}
			}
			else
			{
				LicenceKeys = new ObservableCollection<ILicence>(licenceProvider.Licences);
				_selectedLicenceKey = licenceProvider.CurrentLicence;
			}

			Refresh();
		}

		/// <summary>
		/// Notifies every computed property and the two commands, since none of them raise change
		/// events on their own.
		/// </summary>
		public override void Refresh()
		{
			base.Refresh();

			RaisePropertyChanged(nameof(LicenceKeys));
			RaisePropertyChanged(nameof(SelectedLicenceKey));

			RaisePropertyChanged(nameof(LicenceInformation));
			RaisePropertyChanged(nameof(KeyId));
			RaisePropertyChanged(nameof(HostedOnMachine));
			RaisePropertyChanged(nameof(ExpirationDate));

			RaisePropertyChanged(nameof(RefreshLicenceKeysCommand));
			RaisePropertyChanged(nameof(SendInformationByEmailCommand));

			RaisePropertyChanged(nameof(HasErrors));

		}
	}
}
