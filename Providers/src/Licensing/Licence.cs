using System;
using System.Collections.Generic;
using Aladdin.HASP;
using SydeNo.Licence;

namespace Providers.Licensing
{
    /// <summary>
    /// One key found by LicenceProvider.RefreshLicences: its customer, products and features, and
    /// the session opened on it by LogIn.
    /// </summary>
    public class Licence : ILicence
    {
        /// <summary>
        /// Vendor code handed to the key API; the maker's code is not part of the sources, so none
        /// is given and no key answers to it.
        /// </summary>
        public static readonly string VendorCode = string.Empty;

        private HaspStatus _status = HaspStatus.HaspNotFound;

        public Licence()
        {
            Products = new List<Tuple<string, string>>();
            Features = new List<string>();
            MainProgramHaspObject = new Hasp(HaspFeature.Default);
            MainProgramHaspObjectEvaluation = new Hasp(HaspFeature.Default);
        }

        public string LicenceDescription => $"{KeyId} {CustomerName}".Trim();
        public string CustomerName { get; set; }
        public string KeyType { get; set; }
        public string KeyId { get; set; }
        public string HostName { get; set; }
        public string Ip { get; set; }
        public LicenceTypeEnum LicenceType { get; set; }
        public DateTime ExpirationDate { get; set; }
        public bool HasExpirationDate { get; set; }
        public List<Tuple<string, string>> Products { get; set; }
        public List<string> Features { get; set; }
        public Hasp MainProgramHaspObject { get; }
        public Hasp MainProgramHaspObjectEvaluation { get; }
        public bool IsLoggedScage { get; private set; }
        public bool IsEvaluation => IsLoggedScage && LicenceType == LicenceTypeEnum.Trial;
        public string Status => _status.ToString();

        /// <summary>
        /// Opens a session on this key id; true only when the key accepts it.
        /// </summary>
        public bool LogIn()
        {
            string scope = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspscope>" +
                           $"    <hasp id=\"{KeyId}\" />" +
                           "</haspscope>";
            _status = (LicenceType == LicenceTypeEnum.Trial ? MainProgramHaspObjectEvaluation : MainProgramHaspObject).Login(VendorCode, scope);
            IsLoggedScage = _status == HaspStatus.StatusOk;
            return IsLoggedScage;
        }

        public void LogOut()
        {
            if (IsLoggedScage)
            {
                (LicenceType == LicenceTypeEnum.Trial ? MainProgramHaspObjectEvaluation : MainProgramHaspObject).Logout();
            }
            IsLoggedScage = false;
        }
    }
}
