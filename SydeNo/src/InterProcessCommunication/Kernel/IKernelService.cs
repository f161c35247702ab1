using System.Net.Sockets;
using SydeNo.Helpers;

namespace SydeNo.InterProcessCommunication.Kernel
{
    /// <summary>
    /// Handles one connected socket; exposes its port, protocol versions and sends progress as a
    /// percentage.
    /// </summary>
    public interface IKernelService
    {
        void HandleCommunication(Socket socket);

        int PortNumber { get; }

        int OutputProtocolVersion { get; }

        int InputProtocolVersion { get; }

        void SendAdvancement(double percentage);
    }

    /// <summary>
    /// Typed variant: decodes a TInput request and answers with a TOutput; both type arguments
    /// must be reference types.
    /// </summary>
    public interface IKernelService<TInput, TOutput> : IKernelService where TInput : class where TOutput : class
    {
    }
}
