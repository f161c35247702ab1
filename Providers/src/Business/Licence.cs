/*
 * Plain data holder for a licence. Every property is settable except Softwares, whose list is
 * created with the object and filled in place.
 */
using System;
using System.Collections.Generic;

namespace Providers.Business
{
    /// <summary>
    /// A licence read from a key of the local licence manager
    /// </summary>
    public class Licence : ILicence
    {
        public string KeyId { get; set; }
        public string KeyType { get; set; }
        public string CustomerName { get; set; }
        public LicenceTypeEnum LicenceType { get; set; }
        public List<string> Softwares { get; } = new List<string>();
        /// <summary>
        /// Holds DateTime.MinValue until set. HasExpirationDate tells whether it is meaningful,
        /// which LicenceViewModel checks before formatting it.
        /// </summary>
        public DateTime ExpirationDate { get; set; } = DateTime.MinValue;
        public bool HasExpirationDate { get; set; }
        public bool IsUpToDate { get; set; }
        public bool IsStatusChecked { get; set; }
        public List<string> Products { get; set; } = new List<string>();
        public List<Tuple<string, string>> Features { get; set; } = new List<Tuple<string, string>>();
    }
}
