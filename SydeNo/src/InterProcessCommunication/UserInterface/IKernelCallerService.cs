/*
 * On the caller side, builds the request bytes, reads the response from a BinaryReader, reacts to
 * a timeout and receives progress values.
 */
using System;
using System.IO;

namespace SydeNo.InterProcessCommunication.UserInterface
{
    public interface IKernelCallerService
    {
        byte[] GetMessageFromInput();
        void ComputeOutputFromString(BinaryReader reader);

        void HandleTimeOut();

        Action<double> ReceiveAdvancement { get; }

        int OutputProtocolVersion { get; }

        int InputProtocolVersion { get; }
    }

    /// <summary>
    /// The typed variant exposes the decoded TOutput once the response has been read.
    /// </summary>
    public interface IKernelCallerService<TInput, TOutput> : IKernelCallerService where TInput : class where TOutput : class
    {
        TOutput Output { get; }
    }

}
