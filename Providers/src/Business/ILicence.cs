using System;
using System.Collections.Generic;

namespace Providers.Business
{
    /// <summary>
    /// Interface to describe EMS licences
    /// </summary>
    public interface ILicence
    {
        /// <summary>
        /// Key Id number
        /// </summary>
        string KeyId { get; set; }

        /// <summary>
        /// Key type is a custom label, used to identify HARDWARE keys
        /// </summary>
        string KeyType { get; set; }

        /// <summary>
        /// Customer of this licence
        /// </summary>
        string CustomerName { get; set; }

        /// <summary>
        /// Licence types define whether key is a “real” licence, or a demo licence (named TRIAL).
        /// </summary>
        LicenceTypeEnum LicenceType { get; set; }

        /// <summary>
        /// Software and suites titles
        /// </summary>
        List<string> Softwares { get; }

        /// <summary>
        /// Licence expiration date, only used for TRIAL licences. In any other case, date is DateTime.MinValue
        /// </summary>
        DateTime ExpirationDate { get; set; }

        /// <summary>
        /// Help to know if a licence has to expire or not.
        /// </summary>
        bool HasExpirationDate { get; set; }

        /// <summary>
        /// To know if key licence has been updated
        /// </summary>
        bool IsUpToDate { get; set; }

        /// <summary>
        /// Results status returned by EMS when we verified if key licence is up to date
        /// </summary>
        bool IsStatusChecked { get; set; }

        /// <summary>
        /// Product IDs allow by this licence
        /// </summary>
        List<string> Products { get; set; }

        /// <summary>
        /// Collection of features (TITLE, VALUE)
        /// </summary>
        List<Tuple<string, string>> Features { get; set; }
    }
    /// <summary>
    /// Internal interface holding the V2C and key id of a licence
    /// </summary>
    internal interface ILicenceInfo
    {
        /// <summary>
        /// Holds the V2C content or path for this licence as a plain string, with no format check
        /// at this level.
        /// </summary>
        string V2c { get; set; }
        /// <summary>
        /// Kept separately from ILicence.KeyId, so nothing in these interfaces ties the two values
        /// together when one licence is described by both.
        /// </summary>
        string KeyId { get; set; }
    }
}
