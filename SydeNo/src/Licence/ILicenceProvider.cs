/*
 * Keeps the available licences and the current one, exposing its details as strings. LogIn can
 * take a specific licence, and RefreshLicences reports errors through an out string.
 */
using System.Collections.Generic;

namespace SydeNo.Licence
{
    public interface ILicenceProvider
    {
        ILicence CurrentLicence { get; set; }
        List<ILicence> Licences { get; }
        string CustomerName { get; }
        string ExpirationDate { get; }
        bool IsLoggedScage { get; }
        string Status { get; }
        bool IsEvaluation { get; }

        string LogIn(ILicence licence = null);
        void LogOut();
        void RefreshLicences(out string error);
    }
}
