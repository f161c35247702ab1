/*
 * A server that begins running when Start is called.
 */
using SydeNo.Helpers;

namespace SydeNo.InterProcessCommunication.Kernel
{
    public interface IKernelServer
    {
        void Start();
    }

}
