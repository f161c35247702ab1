// Replaces the Aladdin HASP licence-key API: there is no key and no licence manager here, so every
// query answers that no key is found and no login ever succeeds.
using System;

namespace Aladdin.HASP
{
    public class Hasp : IDisposable
    {
        public Hasp(HaspFeature feature)
        {
        }

        public static HaspStatus GetInfo(string scope, string format, string vendorCode, ref string info)
        {
            info = string.Empty;
            return HaspStatus.HaspNotFound;
        }

        /// <summary>
        /// Applies a V2C: with no key there is nothing to update.
        /// </summary>
        public static HaspStatus Update(string updateData, ref string acknowledgeData)
        {
            acknowledgeData = string.Empty;
            return HaspStatus.HaspNotFound;
        }

        public HaspStatus Login(string vendorCode, string scope)
        {
            return HaspStatus.HaspNotFound;
        }

        public HaspStatus Logout()
        {
            return HaspStatus.InvalidHandle;
        }

        public HaspStatus GetSessionInfo(string format, ref string info)
        {
            info = string.Empty;
            return HaspStatus.InvalidHandle;
        }

        public HaspFile GetFile(HaspFileId fileId)
        {
            return new HaspFile(fileId);
        }

        public void Dispose()
        {
        }
    }

    public class HaspFeature
    {
        public HaspFeature(int featureId)
        {
        }

        public static HaspFeature Default => new HaspFeature(0);
    }

    public enum HaspFileId
    {
        ReadOnly
    }

    /// <summary>
    /// A memory file of the key: with no session there is nothing to read.
    /// </summary>
    public class HaspFile
    {
        public HaspFile(HaspFileId fileId)
        {
        }

        public HaspStatus Read(byte[] buffer, int offset, int length)
        {
            return HaspStatus.InvalidHandle;
        }
    }

    public enum HaspStatus
    {
        StatusOk,
        InvalidHandle,
        HaspNotFound
    }
}
