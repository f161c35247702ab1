/*
 * Exposes one shared logger for the kernel-side server code.
 */
using SydeNo.Logging;

namespace SydeNo.InterProcessCommunication.Kernel.Logging
{
    public static class KernelLogger
    {
        public static SydeNo.Logging.ILoggerService Logger = new LoggerService("KernelScage");

    }
}
