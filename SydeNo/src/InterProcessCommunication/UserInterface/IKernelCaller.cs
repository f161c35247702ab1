/*
 * Starts a calculation identified by service number, handled by the given service.
 */
using SydeNo.InterProcessCommunication.Kernel;

namespace SydeNo.InterProcessCommunication.UserInterface
{
    public interface IKernelCaller
    {
        void StartCalculation(int serviceNumber, IKernelCallerService service);
    }
}
