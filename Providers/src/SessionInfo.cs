/*
 * Reads licence key details from a hasp_info XML session description, all within the constructor.
 * The key type depends on whether keycaps holds any haspsl element. The id and net type come from
 * the hasp element, and the host and locality from port or serveraddress. If any step throws,
 * HaspId is set to an error text, and the other properties keep whatever was already assigned or
 * their defaults.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using SydeNo.Licence;

namespace Providers
{
    public class SessionInfo : ISessionInfo
    {
        public string HaspId { get; private set; }
        public int NetHaspType { get; private set; }
        public bool Local { get; private set; }
        public string IpHost { get; private set; }
        public EnumKeyType KeyType { get; private set; }
        public SessionInfo(string sessionInfo)
        {
            try
            {
                XDocument doc = XDocument.Parse(sessionInfo);
                KeyType = doc.Element("hasp_info").Element("keyspec").Element("keycaps").Descendants("haspsl").Any() ? EnumKeyType.SoftKey : EnumKeyType.Usb;
                HaspId = doc.Element("hasp_info").Element("keyspec").Element("hasp").Element("haspid").Value;
                NetHaspType = Convert.ToInt32(doc.Element("hasp_info").Element("keyspec").Element("hasp").Element("nethasptype").Value);
                if (doc.Element("hasp_info").Element("keyspec").Descendants("port").Any())
                {
                    if (doc.Element("hasp_info").Element("keyspec").Element("port").Descendants("type").Any())
                    {
                        IpHost = "127.0.0.1";
                        Local = true;
                    }
                    else
                    {
                        IpHost = doc.Element("hasp_info").Element("keyspec").Element("port").Element("address").Value;
                        Local = false;
                    }

                }
                else if (doc.Element("hasp_info").Element("keyspec").Descendants("serveraddress").Any())
                {
                    IpHost = doc.Element("hasp_info").Element("keyspec").Element("serveraddress").Element("address").Value;
                    Local = false;
                }
                else
                {
                    IpHost = "127.0.0.1";
                    Local = true;
                }
            }
            catch
            {
                // A missing element makes the chained Element calls throw, and a non-numeric
                // nethasptype makes Convert.ToInt32 throw; both end here and overwrite any HaspId
                // already read.
                HaspId = "Session info error";
            }
        }
    }
}
