using System.Collections.Generic;
using Providers.Business;

namespace Providers.HaspAPI
{
    /// <summary>
    /// Every member reports failure through an out string error instead of throwing, so callers
    /// must read the error, and a bool or path result alone may not reveal that something failed.
    /// The two GenerateC2V overloads differ only by a key id: without one, a C2V is produced for
    /// every detected key; with one, only for that key. The two ApplyUpdate overloads likewise
    /// accept either a full ILicence or just a key id. CheckLicencesUpdateStatus works on a whole
    /// list and CheckLicenceUpdateStatus on one key, whose result comes back through hasUpdate. The
    /// bool each returns reports whether the check itself succeeded, which is not the same thing as
    /// whether an update exists. ActivateKey accepts either a C2V or a V2C path, while ActivateV2C
    /// handles only V2C files.
    /// </summary>
    public interface IHaspProvider
    {
        /// <summary>
        /// Add Solnerex adress to EMS configuration json file.
        /// </summary>
        /// <param name="error">Exception error</param>
        void AddSolnerexAdressToEMS(out string error);
        /// <summary>
        /// check if the specified EMS url is reachable or not
        /// </summary>
        /// <param name="error">Exception message</param>
        /// <returns>true if the EMS url is reachable, else false</returns>
        bool CheckEMSUrl(out string error);

        /// <summary>
        /// Retrieve Sentinel LDK API version to compare with EMS version.
        /// </summary>
        /// <param name="error">Exception message</param>
        /// <returns>LDK API version</returns>
        string GetLDKVersion(out string error);

        /// <summary>
        /// Verify that a port is open
        /// </summary>
        /// <param name="adress">adress</param>
        /// <param name="port">port</param>
        /// <param name="error">Exception returned if any</param>
        /// <returns>True if communication is Ok else false</returns>
        bool CheckPortOpen(string adress, int port, out string error);

        /// <summary>
        /// Activate V2C or C2V key file.
        /// </summary>
        /// <param name="key">Key path (C2V or V2C)</param>
        /// <param name="error">Exception or activation status as string</param>
        bool ActivateKey(string key, out string error);

        /// <summary>
        /// Get collection of local licences
        /// </summary>
        /// <param name="error">Exception returned if any</param>
        /// <returns>List of licences</returns>
        List<ILicence> GetLocalLicences(out string error);

        /// <summary>
        /// Check if the list of licences have an update attached in EMS.
        /// </summary>
        /// <param name="licences">List of licences</param>
        /// <param name="error">Error returned by the EMS</param>
        bool CheckLicencesUpdateStatus(List<ILicence> licences, out string error);

        /// <summary>
        /// To check if the licence specified has an update in EMS.
        /// </summary>
        /// <param name="keyId">Key id</param>
        /// <param name="error">Error returned if any</param>
        /// <param name="hasUpdate">If key has an update attached in EMS.</param>
        bool CheckLicenceUpdateStatus(string keyId, out string error, out bool hasUpdate);

        /// <summary>
        /// Generate a C2V file for any key detected.
        /// </summary>
        /// <param name="error">Error</param>
        /// <returns>Path to C2V file</returns>
        string GenerateC2V(out string error);

        /// <summary>
        /// Generate a C2V file for specified key(s)
        /// </summary>
        /// <param name="keyId">Specified key to use to create C2V</param>
        /// <param name="error">Error</param>
        /// <returns>Path of To C2V files</returns>
        string GenerateC2V(string keyId, out string error);

        /// <summary>
        /// Activate the V2C (licence update) file
        /// </summary>
        /// <param name="v2cFile">V2C file path</param>
        /// <param name="error">Exception error</param>
        bool ActivateV2C(string v2cFile, out string error);

        /// <summary>
        /// Calls EMS to apply an update for a specified key.
        /// </summary>
        /// <param name="licence">ILicence key</param>
        /// <param name="error">Error</param>
        bool ApplyUpdate(ILicence licence, out string error);

        /// <summary>
        /// To generate and apply a V2C for specified key
        /// </summary>
        /// <param name="keyId">Key id to be processed</param>
        /// <param name="error">Exception error</param>
        bool ApplyUpdate(string keyId, out string error);
    }
}
