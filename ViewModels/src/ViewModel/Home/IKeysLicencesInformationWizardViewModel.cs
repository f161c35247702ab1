using System.Collections.ObjectModel;
using System.Windows.Input;
using SydeNo.Licence;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Home
{
    /// <summary>
    /// Window listing the licence keys found, with the details of the selected one.
    /// </summary>
    public interface IKeysLicencesInformationWizardViewModel : IHandleWindow
    {
        ObservableCollection<ILicence> LicenceKeys { get; }
        /// <summary>
        /// Selecting a key logs in with it and saves it as the chosen key.
        /// </summary>
        ILicence SelectedLicenceKey { get; set; }
        string LicenceInformation { get; }
        string KeyId { get; }
        string HostedOnMachine { get; }
        string ExpirationDate { get; }
        bool HasErrors { get; }
        ICommand RefreshLicenceKeysCommand { get; }
        ICommand SendInformationByEmailCommand { get; }
        ICommand OpenLicenceManagerSolnerexCommand { get; }
        ICommand VisitFAQLicensesCommand { get; }
    }
}
