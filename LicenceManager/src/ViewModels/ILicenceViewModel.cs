/*
 * Read-only view of one licence for the listing: identity, customer, trial flag, software and
 * feature texts, expiry, and update status.
 */
using System;
using System.Collections.Generic;

namespace LicenceManager.ViewModels
{
    /// <summary>
    /// One licence as the licence listing shows it.
    /// </summary>
    public interface ILicenceViewModel
    {
        string KeyId { get; }
        string KeyType { get; }
        string CustomerName { get; }
        bool IsTrial { get; }
        string Softwares { get; }
        List<Tuple<string, string>> Features { get; }
        bool HasExpirationDate { get; }
        string ExpirationDate { get; }
        bool IsStatusChecked { get; }
        bool IsUpToDate { get; }
        /// <summary>
        /// The LicenceViewModel implementation is true only once the status was checked and the
        /// licence is not up to date.
        /// </summary>
        bool IsUpdateAvailable { get; }
    }
}
