/*
 * Base for the client half of one service. It holds the input and builds the request bytes from
 * it. Once KernelCaller passes it the reply reader, it stores the parsed result in Output, and it
 * sets Output to null after a timeout. ReceiveAdvancement is the callback that KernelCaller feeds
 * with each progress percentage.
 */
using System;
using System.IO;
using System.Net.Sockets;
using Common;
using CommonServiceLocator;
using SydeNo.Logging;

namespace SydeNo.InterProcessCommunication.UserInterface
{
    public abstract class KernelCallerService<TInput, TOutput> : IKernelCallerService<TInput, TOutput>
        where TInput : class
        where TOutput : class
    {
        protected TInput _input;
        public abstract int OutputProtocolVersion { get; }
        public abstract int InputProtocolVersion { get; }

        public KernelCallerService(TInput input, Action<double> receiveAdvancement)
        {
            _input = input;
            ReceiveAdvancement = receiveAdvancement;
        }

        public Action<double> ReceiveAdvancement { get; }
        public TOutput Output { get; private set; }

        public void ComputeOutputFromString(BinaryReader reader)
        {
            Output = GetOutputFromString(reader);
        }

        public abstract byte[] GetMessageFromInput();

        protected abstract TOutput GetOutputFromString(BinaryReader reader);

        /// <summary>
        /// Subclasses can override this to react to a timeout, and the base version only clears
        /// Output.
        /// </summary>
        public virtual void HandleTimeOut()
        {
            Output = null;
        }
    }
}
