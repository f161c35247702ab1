using System;
using System.Collections.Generic;
using Providers.Business;

namespace LicenceManager.ViewModels
{
    public class LicenceViewModel : ILicenceViewModel
    {
        private readonly ILicence _licence;

        public LicenceViewModel(ILicence licence)
        {
            _licence = licence;
        }

        public string KeyId => _licence.KeyId;
        public string KeyType => _licence.KeyType;
        public string CustomerName => _licence.CustomerName;
        public bool IsTrial => _licence.LicenceType == LicenceTypeEnum.Trial;

        /// <summary>
        /// The software titles, comma separated.
        /// </summary>
        public string Softwares => string.Join(", ", _licence.Softwares);
        public List<Tuple<string, string>> Features => _licence.Features;
        public bool HasExpirationDate => _licence.HasExpirationDate;

        /// <summary>
        /// Short date in the current culture; empty for a licence that does not expire.
        /// </summary>
        public string ExpirationDate => _licence.HasExpirationDate ? _licence.ExpirationDate.ToShortDateString() : string.Empty;

        /// <summary>
        /// Whether the licence server answered the update check.
        /// </summary>
        public bool IsStatusChecked => _licence.IsStatusChecked;
        public bool IsUpToDate => _licence.IsStatusChecked && _licence.IsUpToDate;
        public bool IsUpdateAvailable => _licence.IsStatusChecked && !_licence.IsUpToDate;
    }
}
