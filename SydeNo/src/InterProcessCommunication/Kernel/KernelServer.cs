/*
 * Serves each registered kernel service over a local TCP port and returns once no client has
 * connected for a fixed idle span. Start launches one accept loop per service on a background
 * task, then blocks by polling a stopwatch that the loops share. Each accepted connection replaces
 * that stopwatch, which restarts the idle countdown, and is handed to its service on a separate
 * task that closes the socket when the service returns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using SydeNo.InterProcessCommunication.Kernel.Logging;

namespace SydeNo.InterProcessCommunication.Kernel
{
    public class KernelServer : IKernelServer
    {
        private List<IKernelService> _kernelServices;
        private const int MaxConnection = 100;
        private List<Socket> _sockets = new List<Socket>();
        /// <summary>
        /// Idle limit in milliseconds: 1800000 ms is 30 minutes without a new connection.
        /// </summary>
        private const int ProcessTimeOut = 1800000;
        Task[] _servers;
        private bool _stopServer;
        private Stopwatch _timer;

        public KernelServer(List<IKernelService> kernelService)
        {
            _kernelServices = kernelService;
        }

        public void Start()
        {
            KernelLogger.Logger.Info("Start kernel server process");
            _servers = new Task[MaxConnection * _kernelServices.Count];
            _timer = Stopwatch.StartNew();
            foreach (var service in _kernelServices)
            {
                Task.Run(() => StartServer(service));
            }
            // The 10 ms sleeps keep this wait cheap, and the check reads whichever stopwatch the
            // accept loops stored most recently.
            while (_timer.ElapsedMilliseconds < ProcessTimeOut)
            {
                Thread.Sleep(10);
            }
            KernelLogger.Logger.Info("Server process shut down");
        }

        private void StartServer(IKernelService service)
        {
            IPAddress ipAddress = IPAddress.Parse("127.0.0.1");
            IPEndPoint localEndPoint = new IPEndPoint(ipAddress, service.PortNumber);
            Socket listener = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            _sockets.Add(listener);
            try
            {
                listener.Bind(localEndPoint);
                // Up to 10 pending connections can queue before Accept takes them.
                listener.Listen(10);
                while (!_stopServer)
                {
                    KernelLogger.Logger.Info("Waiting for a connection...");
                    Socket handler = listener.Accept();
                    // A fresh stopwatch starts the idle count from zero, so the Start loop keeps
                    // waiting while clients keep arriving.
                    _timer = Stopwatch.StartNew();
                    Task.Run(() =>
                    {
                        service.HandleCommunication(handler);
                        handler.Close();
                    });
                }
            }
            catch (Exception e)
            {
                KernelLogger.Logger.Error(e.ToString());
            }
        }

        ~KernelServer()
        {
            _stopServer = true;
        }

    }
}
