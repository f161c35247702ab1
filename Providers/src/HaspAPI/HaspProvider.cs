/*
 * Manages software licences through the local licence manager, queried and updated with the Hasp
 * static API and the vendor code, and through a licence server client held in _ems. Read calls ask
 * the local manager for XML in a given scope and format. Activations and updates all end in
 * Update, which applies a V2C to the local manager. That V2C comes from a file, or from the server
 * in exchange for a C2V or for a product key plus fingerprint. Each public method reports failures
 * through an error out parameter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Xml.Linq;
using Aladdin.HASP;
using LicenceServer;
using Providers.Business;

namespace Providers.HaspAPI
{
    /// <summary>
    /// IHaspProvider over the local licence manager (HASP API) and the licence server (EMS).
    /// </summary>
    public class HaspProvider : IHaspProvider
    {
        private const string EmsUrl = "https://activation.vendor.example:8443/ems";
        /// <summary>
        /// Milliseconds that CheckPortOpen waits for a connection.
        /// </summary>
        private const int PortTimeout = 3000;
        private static readonly string VendorCode = Licensing.Licence.VendorCode;

        /// <summary>
        /// Limits queries to the licence manager on this machine. FingerprintFormat is the format
        /// passed to Hasp.GetInfo when asking for the fingerprint, and UpdateInfoFormat the one
        /// whose output GenerateC2V returns.
        /// </summary>
        private const string LocalScope = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspscope><license_manager hostname=\"localhost\" /></haspscope>";
        private const string VersionFormat = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspformat root=\"hasp_info\"><license_manager><element name=\"version\" /></license_manager></haspformat>";
        private const string FingerprintFormat = "fingerprint";
        private const string UpdateInfoFormat = "update information";
        /// <summary>
        /// Asks for every key with its id and type, each product's id and name, and each feature's
        /// id, name and licence attribute. GetLocalLicences walks this same hasp, product and
        /// feature nesting.
        /// </summary>
        private const string KeysFormat =
            "<haspformat root=\"hasp_info\">" +
            "    <hasp>" +
            "        <attribute name=\"id\" />" +
            "        <attribute name=\"type\" />" +
            "        <product>" +
            "            <attribute name=\"id\" />" +
            "            <attribute name=\"name\" />" +
            "            <feature>" +
            "                <attribute name=\"id\" />" +
            "                <attribute name=\"name\" />" +
            "                <attribute name=\"license\" />" +
            "            </feature>" +
            "        </product>" +
            "    </hasp>" +
            "</haspformat>";

        private readonly EmsClient _ems = new EmsClient(EmsUrl);

        public void AddSolnerexAdressToEMS(out string error)
        {
            _ems.AddUrlToLicenceManager(out error);
        }

        public bool CheckEMSUrl(out string error)
        {
            return _ems.CheckUrl(out error);
        }

        /// <summary>
        /// "-1" when the licence manager does not answer.
        /// </summary>
        public string GetLDKVersion(out string error)
        {
            string info = string.Empty;
            HaspStatus status = Hasp.GetInfo(LocalScope, VersionFormat, VendorCode, ref info);
            if (status != HaspStatus.StatusOk)
            {
                error = $"{status} : {info}";
                return "-1";
            }

            error = string.Empty;
            // Returns the text under hasp_info, license_manager and version. The result is null
            // rather than "-1" when the answer parses but lacks one of these elements.
            return XDocument.Parse(info).Root?.Element("license_manager")?.Element("version")?.Value;
        }

        public bool CheckPortOpen(string adress, int port, out string error)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    // Wait returns false on timeout, which is reported without an exception. A
                    // refused or unresolvable connection surfaces as an exception from Wait, whose
                    // base exception carries the socket message. Disposing the client closes a
                    // connection that did open.
                    if (!client.ConnectAsync(adress, port).Wait(PortTimeout))
                    {
                        error = $"{adress}:{port} did not answer within {PortTimeout} ms";
                        return false;
                    }
                }

                error = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                error = $"{adress}:{port} : {ex.GetBaseException().Message}";
                return false;
            }
        }

        /// <summary>
        /// A V2C file is applied, a C2V file is sent to the licence server for its V2C, anything
        /// else is a product key activated on the server for this computer.
        /// </summary>
        public bool ActivateKey(string key, out string error)
        {
            string v2c;
            // An existing path is treated as a licence file; any other string is taken as a
            // product key.
            if (File.Exists(key))
            {
                string content = File.ReadAllText(key);
                // error must be set here for a plain V2C file, since otherwise only GetV2C assigns
                // it.
                error = string.Empty;
                v2c = key.EndsWith(".c2v", StringComparison.OrdinalIgnoreCase) ? _ems.GetV2C(content, out error) : content;
            }
            else
            {
                string fingerprint = string.Empty;
                // Product-key activation sends this computer's fingerprint, taken from the local
                // manager, along with the key.
                HaspStatus status = Hasp.GetInfo(LocalScope, FingerprintFormat, VendorCode, ref fingerprint);
                if (status != HaspStatus.StatusOk)
                {
                    error = $"{status} : {fingerprint}";
                    return false;
                }

                v2c = _ems.ActivateProductKey(key, fingerprint, out error);
            }

            // A null V2C fails with the server's error; otherwise the local manager's acceptance
            // decides the result.
            return v2c != null && Update(v2c, out error);
        }

        /// <summary>
        /// Null when the licence manager cannot be asked.
        /// </summary>
        public List<ILicence> GetLocalLicences(out string error)
        {
            string info = string.Empty;
            HaspStatus status = Hasp.GetInfo(LocalScope, KeysFormat, VendorCode, ref info);
            if (status != HaspStatus.StatusOk)
            {
                error = $"{status} : {info}";
                return null;
            }

            var licences = new List<ILicence>();
            // Each hasp element becomes one licence. Products fill Products and Softwares in step,
            // so the same index pairs a product id with its name.
            foreach (XElement hasp in XDocument.Parse(info).Root.Elements("hasp"))
            {
                var licence = new Licence
                {
                    KeyId = (string)hasp.Attribute("id"),
                    KeyType = (string)hasp.Attribute("type")
                };

                foreach (XElement product in hasp.Elements("product"))
                {
                    licence.Products.Add((string)product.Attribute("id"));
                    licence.Softwares.Add((string)product.Attribute("name"));

                    foreach (XElement feature in product.Elements("feature"))
                    {
                        string licenceType = (string)feature.Attribute("license_type");
                        // A feature is listed under its name, or under its id when it has no name,
                        // together with its licence type, which may be null.
                        licence.Features.Add(new Tuple<string, string>((string)feature.Attribute("name") ?? (string)feature.Attribute("id"), licenceType));

                        // A trial ends total_time seconds after time_start (seconds since 1970-01-01).
                        if (licenceType == "trial")
                        {
                            // A single trial feature marks the whole licence as Trial. The expiry
                            // is set only when both time attributes parse: time_start 1000 with
                            // total_time 500 gives 1500 seconds after the base date.
                            licence.LicenceType = LicenceTypeEnum.Trial;
                            if (long.TryParse((string)feature.Attribute("time_start"), out long start) && long.TryParse((string)feature.Attribute("total_time"), out long total))
                            {
                                licence.ExpirationDate = new DateTime(1970, 1, 1).AddSeconds(start + total);
                                licence.HasExpirationDate = true;
                            }
                        }
                    }
                }

                licences.Add(licence);
            }

            error = string.Empty;
            return licences;
        }

        /// <summary>
        /// Marks each licence checked and up to date from the server's answer; false when any
        /// check failed.
        /// </summary>
        public bool CheckLicencesUpdateStatus(List<ILicence> licences, out string error)
        {
            var errors = new List<string>();
            foreach (ILicence licence in licences)
            {
                // Every licence is checked even after a failure, so one unreachable key does not
                // stop the others. IsUpToDate stays false for unchecked licences whatever
                // hasUpdate holds.
                licence.IsStatusChecked = CheckLicenceUpdateStatus(licence.KeyId, out string keyError, out bool hasUpdate);
                licence.IsUpToDate = licence.IsStatusChecked && !hasUpdate;
                if (!licence.IsStatusChecked)
                {
                    errors.Add(keyError);
                }
            }

            // Failures are joined one per line. An empty input list gives true and an empty error.
            error = string.Join(Environment.NewLine, errors);
            return errors.Count == 0;
        }

        public bool CheckLicenceUpdateStatus(string keyId, out string error, out bool hasUpdate)
        {
            return _ems.CheckUpdate(keyId, out hasUpdate, out error);
        }

        public string GenerateC2V(out string error)
        {
            return GetInfo(LocalScope, out error);
        }

        public string GenerateC2V(string keyId, out string error)
        {
            // Makes the same C2V request, narrowed to the key with this id.
            return GetInfo($"<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspscope><hasp id=\"{keyId}\" /></haspscope>", out error);
        }

        public bool ActivateV2C(string v2cFile, out string error)
        {
            try
            {
                // File read errors are caught and returned as the message, unlike in ActivateKey,
                // where they propagate.
                return Update(File.ReadAllText(v2cFile), out error);
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        public bool ApplyUpdate(ILicence licence, out string error)
        {
            return ApplyUpdate(licence.KeyId, out error);
        }

        public bool ApplyUpdate(string keyId, out string error)
        {
            // Runs the update cycle in order: C2V of the key from the local manager, V2C for it
            // from the server, then the local update. Each step stops on failure and keeps its
            // error.
            string c2v = GenerateC2V(keyId, out error);
            if (c2v == null)
            {
                return false;
            }

            string v2c = _ems.GetV2C(c2v, out error);
            return v2c != null && Update(v2c, out error);
        }

        private string GetInfo(string scope, out string error)
        {
            string info = string.Empty;
            HaspStatus status = Hasp.GetInfo(scope, UpdateInfoFormat, VendorCode, ref info);
            if (status != HaspStatus.StatusOk)
            {
                error = $"{status} : {info}";
                return null;
            }

            error = string.Empty;
            return info;
        }

        private bool Update(string v2c, out string error)
        {
            string acknowledge = string.Empty;
            // The acknowledge text returned by the manager is added to the error when the update
            // is refused.
            HaspStatus status = Hasp.Update(v2c, ref acknowledge);
            error = status == HaspStatus.StatusOk ? string.Empty : $"{status} : {acknowledge}";
            return status == HaspStatus.StatusOk;
        }
    }
}
