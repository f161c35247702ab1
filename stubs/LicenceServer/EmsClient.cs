// Replaces the licence server (EMS) that the licence manager programs talk to: HaspProvider reaches it
// for its address checks, activations, C2V answers and update checks, and it refuses every request,
// so it never hands out an activation or an update.
namespace LicenceServer
{
    public class EmsClient
    {
        public EmsClient(string url)
        {
        }

        /// <summary>
        /// Whether the local licence manager knows the server's address and reaches it.
        /// </summary>
        public bool CheckUrl(out string error)
        {
            error = Refused("address check");
            return false;
        }

        /// <summary>
        /// Adds the server's address to the local licence manager's configuration.
        /// </summary>
        public bool AddUrlToLicenceManager(out string error)
        {
            error = Refused("address registration");
            return false;
        }

        /// <summary>
        /// Activates a product key for the computer described by the fingerprint; returns the V2C.
        /// </summary>
        public string ActivateProductKey(string productKey, string fingerprint, out string error)
        {
            error = Refused("activation of product key " + productKey);
            return null;
        }

        /// <summary>
        /// Answers a C2V with the V2C that brings its key up to date.
        /// </summary>
        public string GetV2C(string c2v, out string error)
        {
            error = Refused("C2V");
            return null;
        }

        /// <summary>
        /// Whether the key has an update waiting on the server.
        /// </summary>
        public bool CheckUpdate(string keyId, out bool hasUpdate, out string error)
        {
            hasUpdate = false;
            error = Refused("update check of key " + keyId);
            return false;
        }

        private string Refused(string request)
        {
            return "The licence server refused the " + request + ".";
        }
    }
}
