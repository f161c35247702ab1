/*
 * Finds hardware licence keys through the Aladdin HASP API, picks one as the current licence, and
 * logs it in and out. RefreshLicences first asks for the reachable license managers, then queries
 * each non-embedded one for its keys, products and features. For non-trial keys it also reads the
 * customer name from key memory, and it rebuilds Licences from the keys that pass IsProductScage.
 * LogIn calls RefreshLicences when no licence is current or when a login fails, and the read-only
 * properties read CurrentLicence. Errors from the key queries come back as strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ScageBusinessLibrary.Options;
using SydeNo.Licence;
using System.Xml.Linq;
using System.Xml;
using Aladdin.HASP;
using Producer = Aladdin.HASP.Hasp;
using Status = Aladdin.HASP.HaspStatus;
using SydeNo;
using System.Xml.XPath;
using System.IO;
using CommonServiceLocator;
using SydeNo.Logging;
using Providers.Files;
using System.Text;

namespace Providers.Licensing
{
    /// <summary>
    /// CurrentLicence is set by LogIn and RefreshLicences, but its public setter also lets callers
    /// replace it without the previous key being logged out.
    /// </summary>
    public class LicenceProvider : ILicenceProvider
    {
        public ILicence CurrentLicence { get; set; }

        /// <summary>
        /// Replaced by a new list at the start of each RefreshLicences call, so it holds only what
        /// the last scan found. It is empty if that scan's first query fails.
        /// </summary>
        public List<ILicence> Licences { get; private set; }

        /// <summary>
        /// These properties pass through to CurrentLicence and give false or an empty string when
        /// no licence is current, so callers need no null check.
        /// </summary>
        public bool IsLoggedScage => CurrentLicence?.IsLoggedScage ?? false;

        public bool IsEvaluation => CurrentLicence?.IsEvaluation ?? false;

        public string Status => CurrentLicence?.Status ?? "";

        public string CustomerName => CurrentLicence?.CustomerName ?? "";

        public string ExpirationDate
        {
            get
            {
                if (CurrentLicence == null)
                {
                    return "";
                }

                // An expiry in year 2030 or later is shown as blank, the same as having no
                // licence. Otherwise the "y" format gives the month and year in the current
                // culture.
                if (CurrentLicence.ExpirationDate.Year >= 2030)
                {
                    return "";
                }

                return CurrentLicence.ExpirationDate.ToString("y", System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Logs in with the given licence, or with the current one, and returns the resulting
        /// Status text. A non-empty RefreshLicences error is returned instead, and the result is
        /// null when no licence ends up current.
        /// </summary>
        public string LogIn(ILicence licence = null)
        {
            if (licence != null)
            {
                // Switching to a different key logs the old one out first. Passing the same key
                // again keeps its session and only swaps the object.
                if (licence.KeyId != CurrentLicence?.KeyId)
                {
                    CurrentLicence?.LogOut();
                }

                CurrentLicence = licence;
            }

            string error;
            // With nothing current, RefreshLicences scans the keys and chooses one. Only its error
            // text ends the call here.
            if (CurrentLicence == null)
            {
                RefreshLicences(out error);
                if (!string.IsNullOrEmpty(error))
                {
                    return error;
                }
            }

            if (CurrentLicence != null)
            {
                // When login fails, the licence is dropped and the keys are rescanned. The rescan
                // picks a licence, but this method does not call LogIn on it, so the returned text
                // is that licence's Status, or null if none was picked.
                if (!CurrentLicence.LogIn())
                {
                    CurrentLicence = null;
                    RefreshLicences(out error);
                    if (!string.IsNullOrEmpty(error))
                    {
                        return error;
                    }
                }
            }
            error = CurrentLicence?.Status;
            return error;
        }

        /// <summary>
        /// Logs out the current key but keeps it as CurrentLicence, so a later LogIn with no
        /// argument logs the same key in again.
        /// </summary>
        public void LogOut()
        {
            CurrentLicence?.LogOut();
        }

        public void RefreshLicences(out string error)
        {
            // Licences is replaced before any query, so a scan that fails or throws leaves it
            // empty or only partly filled.
            ILoggerService log = ServiceLocator.Current.GetInstance<ILoggerService>();
            Licences = new List<ILicence>();
            var infoProd = string.Empty;
            try
            {
                // The first query's empty scope covers every reachable license manager. Its format
                // asks only for each manager's host name, IP and embedded flag.
                string scope = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspscope/>";
                string format = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspformat  root=\"hasp_info\">" +
                                "  <license_manager>" +
                                "    <element name=\"hostname\" />" +
                                "    <element name=\"ip\" />" +
                                "    <element name=\"is_embedded_lm\" />" +
                                "  </license_manager>" +
                                " </haspformat>";
                Status status = Producer.GetInfo(scope, format, Licence.VendorCode, ref infoProd);
                // A failed first query returns its status and any text put in infoProd, leaving
                // Licences empty and CurrentLicence as it was.
                if (status != HaspStatus.StatusOk)
                {
                    error = $"{status} : {infoProd}";
                    return;
                }

                var doc = XDocument.Parse(infoProd);
                // XPathSelectElement returns null for a missing element. A reply without
                // hasp_info, or a manager missing one of the three elements, therefore throws
                // NullReferenceException, which the catch below turns into the error string.
                IEnumerable<XElement> hosts = doc.XPathSelectElement("hasp_info").Elements("license_manager");
                var hostsToCheck = new List<Tuple<string, string>>();
                foreach (var xElt in hosts)
                {
                    // Managers whose is_embedded_lm is anything other than "0" are skipped, so
                    // only non-embedded managers are queried for keys.
                    if (xElt.XPathSelectElement("is_embedded_lm").Value != "0")
                    {
                        continue;
                    }

                    string hostName = xElt.XPathSelectElement("hostname").Value;
                    string ip = xElt.XPathSelectElement("ip").Value;

                    hostsToCheck.Add(new Tuple<string, string>(hostName, ip));
                }

                foreach (var host in hostsToCheck)
                {
                    // The second query is scoped to one manager's host name and asks for every key
                    // there, with its products and features. infoProd is passed by ref and
                    // overwritten by each GetInfo call.
                    string scopeSearch =
                        "<haspscope>" +
                        $"    <license_manager hostname=\"{host.Item1}\" />" +
                        "</haspscope>";
                    string formatSearch =
                        "<haspformat root=\"hasp_info\">" +
                        "    <hasp>" +
                        "        <attribute name=\"id\" />" +
                        "        <attribute name=\"type\" />" +
                        "        <product>" +
                        "            <attribute name=\"id\" />" +
                        "            <attribute name=\"name\" />" +
                        "            <feature>" +
                        "                <attribute name=\"usable\" />" +
                        "                <attribute name=\"license\" />" +
                        "            </feature>" +
                        "        </product>" +
                        "    </hasp>" +
                        "</haspformat>";

                    status = Producer.GetInfo(scopeSearch, formatSearch, Licence.VendorCode, ref infoProd);
                    // A manager whose query fails is skipped without setting error.
                    if (status == HaspStatus.StatusOk)
                    {
                        using (XmlReader reader = XmlReader.Create(new StringReader(infoProd)))
                        {
                            reader.MoveToContent();
                            // Each hasp element becomes one Licence tagged with the manager's host
                            // and IP, so a key reported by two managers yields two entries.
                            foreach (XElement element in ((XNode.ReadFrom(reader) as XElement).Elements("hasp")))
                            {
                                var licence = new Licence
                                {
                                    HostName = host.Item1,
                                    Ip = host.Item2,
                                };

                                licence.KeyId = element.StringAttributeValue("id");
                                licence.KeyType = element.StringAttributeValue("type");

                                bool isTrial = false;
                                foreach (XElement product in element.Elements("product"))
                                {
                                    string productName = product.StringAttributeValue("name");
                                    string productId = product.StringAttributeValue("id");
                                    // Only products that pass IsProductScage are recorded, but the
                                    // features of every product on the key are still examined and
                                    // added.
                                    if (IsProductScage(productName, productId))
                                    {
                                        licence.Products.Add(new Tuple<string, string>(productName, productId));
                                    }

                                    List<XElement> toRemove = product.Elements("feature").ToList();
                                    for (int i = 0; i < toRemove.Count; i++)
                                    {
                                        XElement feature = toRemove[i];
                                        string featureName = feature.StringAttributeValue("name");
                                        int featureId = feature.IntAttributeValue("id");

                                        // A trial feature sets the expiry in seconds after the
                                        // Unix epoch. It uses time_start plus total_time when
                                        // time_start parses as an int, and sets HasExpirationDate;
                                        // otherwise it uses total_time alone. With several trial
                                        // features, the last one read sets the expiry.
                                        if (feature.StringAttributeValue("license_type") == "trial")
                                        {
                                            isTrial = true;
                                            var epoch = new DateTime(1970, 1, 1);
                                            if (int.TryParse(feature.StringAttributeValue("time_start"), out var startDate))
                                            {
                                                epoch = epoch.AddSeconds(startDate + feature.IntAttributeValue("total_time"));
                                                licence.HasExpirationDate = true;
                                            }
                                            else
                                            {
                                                epoch = epoch.AddSeconds(feature.IntAttributeValue("total_time"));
                                                licence.HasExpirationDate = false;
                                            }

                                            licence.ExpirationDate = epoch;
                                        }
                                        else
                                        {
                                            // A non-trial feature is checked by opening a session
                                            // on that feature of this key and reading its session
                                            // info. The using block disposes the handle after
                                            // Logout. On a failed status, error is set and
                                            // continue skips Features.Add, so the feature list
                                            // holds only features that answered.
                                            using (var hasp = new Producer(new HaspFeature(featureId)))
                                            {
                                                scopeSearch = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspscope>" +
                                                              $"    <hasp id=\"{licence.KeyId}\" />" +
                                                              "</haspscope>";

                                                hasp.Login(Licence.VendorCode, scopeSearch);
                                                infoProd = string.Empty;
                                                status = hasp.GetSessionInfo("<haspformat format=\"sessioninfo\"/>",
                                                                             ref infoProd);
                                                hasp.Logout();
                                                if (status != HaspStatus.StatusOk)
                                                {
                                                    error = $"{status} : {infoProd}";
                                                    continue;
                                                }
                                            }
                                        }


                                        licence.Features.Add(featureName);
                                    }
                                }

                                // One trial feature anywhere on the key makes the whole key Trial.
                                // Only non-trial keys get their customer name read from key
                                // memory.
                                if (isTrial)
                                {
                                    licence.LicenceType = LicenceTypeEnum.Trial;
                                }
                                else
                                {
                                    licence.LicenceType = LicenceTypeEnum.Full;
                                    // This session on the key's default feature is the one
                                    // ReadMemory reads the customer name and optional expiry from.
                                    var hasp = new Producer(HaspFeature.Default);
                                    scopeSearch = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspscope>" +
                                                  $"    <hasp id=\"{licence.KeyId}\" />" +
                                                  "</haspscope>";

                                    hasp.Login(Licence.VendorCode, scopeSearch);

                                    Status memoryResult = ReadMemory(hasp, licence);

                                    // If the memory read fails, the session is logged out, the
                                    // status becomes the error text, and continue moves to the
                                    // next key, so this key is left out of Licences.
                                    if (memoryResult != HaspStatus.StatusOk)
                                    {
                                        hasp.Logout();
                                        error = memoryResult.ToString();
                                        continue;
                                    }

                                    hasp.Logout();
                                }

                                // Keys with no product that passes IsProductScage are not listed,
                                // even though their features were read.
                                if (licence.Products.Any(x => IsProductScage(x.Item1, x.Item2)))
                                {
                                    Licences.Add(licence);
                                }
                            }
                        }
                    }
                }

                // With no current licence, the choice order is: the saved key if it is not Trial,
                // then any Full key, then the saved Trial key, then the first key found.
                if (CurrentLicence == null)
                {
                    var options = ServiceLocator.Current.GetInstance<IOptionFile>();
                    // Find follows list order, which is the order in which managers and keys were
                    // reported, so the fallbacks take the first matching key reported.
                    ILicence last = Licences.Find(x => x.KeyId == options.SelectedKey);
                    if (last != null)
                    {
                        if (last.LicenceType != LicenceTypeEnum.Trial)
                        {
                            CurrentLicence = last;
                        }
                        else
                        {
                            ILicence permanent = Licences.Find(x => x.LicenceType == LicenceTypeEnum.Full);
                            if (permanent != null)
                            {
                                CurrentLicence = permanent;
                            }
                            else
                            {
                                CurrentLicence = last;
                            }
                        }
                    }
                    else
                    {
                        if (Licences.Count > 0)
                        {
                            ILicence permanent = Licences.Find(x => x.LicenceType == LicenceTypeEnum.Full);
                            if (permanent != null)
                            {
                                CurrentLicence = permanent;
                            }
                            else
                            {
                                CurrentLicence = Licences[0];
                            }
                        }
                        else
                        {
                            // An empty scan returns this error and leaves CurrentLicence null,
                            // which LogIn then passes back to its caller.
                            log.Info("No licence found");
                            error = "No licence found";
                            return;
                        }
                    }
                }
                else
                {
                    // With a licence already current, the same KeyId is looked up in the new list.
                    // If the key is gone, CurrentLicence becomes null and no fallback is chosen.
                    CurrentLicence = Licences.Find(x => x.KeyId == CurrentLicence.KeyId);
                }

                // Reaching this line clears error, including any status text set for a failed
                // feature or memory read during the scan.
                error = "";
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing element or a malformed expiry field in
                // ReadMemory, ends the scan with its message and inner exception as the error.
                // Licences keeps whatever was added before the exception.
                error = $"{ex.Message} : {ex.InnerException}";
                log.Info("No licence found " + error);
            }
        }

        /// <summary>
        /// Matches a product whose name contains "Scage" (case-sensitive) or whose id equals one of
        /// a fixed set of ids, compared as strings. A null productName would throw.
        /// </summary>
        private bool IsProductScage(string productName, string productId)
        {
            return productName.Contains("Scage") ||
                   productId == "52" ||
                   productId == "54" ||
                   productId == "58" ||
                   productId == "72" ||
                   productId == "74";
        }

        /// <summary>
        /// Reads the first 48 bytes of the key's read-only memory file and parses them as
        /// semicolon-separated fields. It returns the read status and leaves licence untouched if
        /// the read fails.
        /// </summary>
        private Status ReadMemory(Producer haspObject, ILicence licence)
        {
            var file = haspObject.GetFile(HaspFileId.ReadOnly);
            
            Status status;

            var fileBuffer = new byte[48];
            status = file.Read(fileBuffer, 0, fileBuffer.Length);

            string content;
            if (status == HaspStatus.StatusOk)
            {
                // ISO-8859-1 maps each byte to one character, so the 48 bytes become 48
                // characters. Nul padding becomes spaces, which Trim removes from the ends.
                content = Encoding.GetEncoding("ISO-8859-1").GetString(fileBuffer).Replace('\0', ' ').Trim();
            }
            else
            {
                return status;
            }

            var infos = content.Substring(0, content.Length).Split(';');
            // One field is the customer name, two fields are joined with a space, and three fields
            // add an expiry. Any other count, such as four fields, matches no case: CustomerName
            // and HasExpirationDate stay unchanged and OK is still returned.
            switch (infos.Length)
            {
                case 1:
                    licence.CustomerName = infos[0].Replace('\0', ' ').Trim();
                    licence.HasExpirationDate = false;
                    break;
                case 2:
                    licence.CustomerName = infos[0].Replace('\0', ' ').Trim() + " " + infos[1].Replace('\0', ' ').Trim();
                    licence.HasExpirationDate = false;
                    break;
                case 3:
                    licence.CustomerName = infos[0].Replace('\0', ' ').Trim() + " " + infos[1].Replace('\0', ' ').Trim();
                    // The third field is read as MMYY: the first two digits give the month, the
                    // next two are added to 2000, and the day is the month's last, so month 02
                    // gives day 28 or 29 depending on the year. A field shorter than four
                    // characters, non-digits or a month outside 1 to 12 throws, which
                    // RefreshLicences' catch reports as its error.
                    var month = Convert.ToInt32(infos[2].Substring(0, 2));
                    var year = 2000 + Convert.ToInt32(infos[2].Substring(2, 2));
                    licence.ExpirationDate = new DateTime(year, month, DateTime.DaysInMonth(year, month));
                    licence.HasExpirationDate = true;
                    break;
            }

            return status;
        }
    }
}
