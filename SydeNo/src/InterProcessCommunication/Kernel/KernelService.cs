/*
 * Base for the server half of one service, which speaks a small binary request and reply protocol
 * over an accepted socket. HandleCommunication reads an Int32 protocol version, then lets the
 * subclass parse the input, compute the result and write it. Every reply begins with
 * OutputProtocolVersion and a status code. Status 1 is followed by the result. Status -2 means a
 * version mismatch or a failed GetResult. Status -1 means any other error while reading or
 * writing. While the computation runs, the socket is kept in an AsyncLocal so that SendAdvancement
 * can send status 0 progress messages with a percentage to the same client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using SydeNo.InterProcessCommunication.Kernel.Logging;

namespace SydeNo.InterProcessCommunication.Kernel
{
    public abstract class KernelService<TInput, TOutput> : IKernelService<TInput, TOutput> 
        where TInput : class
        where TOutput : class
    {
        /// <summary>
        /// AsyncLocal gives each async flow its own value, so connections handled at the same time
        /// on separate tasks each reach their own socket.
        /// </summary>
        private readonly AsyncLocal<Socket> _currentSocket = new AsyncLocal<Socket>();

        public KernelService(int portNumber)
        {
            PortNumber = portNumber;
        }

        public int PortNumber { get; }
        public abstract int OutputProtocolVersion { get; }
        public abstract int InputProtocolVersion { get; }

        protected abstract TInput GetInputFromMessage(BinaryReader reader);

        protected abstract TOutput GetResult(TInput input);

        protected abstract void WriteResultToOutput(TOutput output, BinaryWriter writer);

        public void HandleCommunication(Socket socket)
        {
            _currentSocket.Value = socket;
            try
            {
                KernelLogger.Logger.Info("Connected");
                // The stream owns the socket, so disposing the writer below also closes the
                // connection.
                NetworkStream stream = new NetworkStream(socket, true);
                BinaryReader reader = new BinaryReader(stream);

                //Protocol version check
                int protocolVersion = reader.ReadInt32();
                KernelLogger.Logger.Info($"Protocol version : {protocolVersion}");
                // The client sends its service's OutputProtocolVersion here, so the two sides must
                // agree on this number.
                if (protocolVersion != InputProtocolVersion)
                {
                    KernelLogger.Logger.Error($"Wrong protocol version {protocolVersion} shoud be {InputProtocolVersion}");
                    _currentSocket.Value = null;
                    socket.Send(InterProcessUtils.GetSmallMessage(new List<ValueType>() { OutputProtocolVersion, -2 }));
                    return;
                }

                // An exception while parsing falls through to the outer catch, which makes the
                // reply status -1 rather than -2.
                TInput input = GetInputFromMessage(reader);

                TOutput result;
                
                try
                {
                    result = GetResult(input);
                }
                catch (Exception)
                {
                    // The socket is cleared before replying so that any further SendAdvancement
                    // call on this flow does nothing.
                    _currentSocket.Value = null;
                    socket.Send(InterProcessUtils.GetSmallMessage(new List<ValueType>() { OutputProtocolVersion, -2 }));
                    return;
                }
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // The success header, version then 1, ends the client's read loop, and the
                    // client then hands the rest of the stream to its own parser.
                    writer.Write(InterProcessUtils.GetSmallMessage(new List<ValueType>() { OutputProtocolVersion, 1 }));
                    WriteResultToOutput(result, writer);
                }
            }
            catch (Exception e)
            {
                KernelLogger.Logger.Error("Problem reading data");
                KernelLogger.Logger.Error(e.Message);
                KernelLogger.Logger.Error(e.StackTrace);
                socket.Send(InterProcessUtils.GetSmallMessage(new List<ValueType>() { OutputProtocolVersion, -1 }));
            }    
            _currentSocket.Value = null;
        }

        /// <summary>
        /// This does nothing when it is called outside a HandleCommunication on the same async
        /// flow, because the stored socket is then null.
        /// </summary>
        public void SendAdvancement(double percentage)
        {
            Socket currentSocket = _currentSocket.Value;
            if (currentSocket != null)
            {
                KernelLogger.Logger.Info($"Sending advancement : {percentage} %");
                byte[] advMsg = InterProcessUtils.GetSmallMessage(new List<ValueType>() { OutputProtocolVersion, 0, percentage});
                currentSocket.Send(advMsg);
            }
        }
    }
}
