/*
 * Client side of the kernel link: it starts the kernel server process on demand, then runs one
 * request and reply exchange with a chosen service. LaunchKernelServer, guarded by a mutex, starts
 * the process only when none is running. It first moves the configured ports past any that are
 * busy or duplicated and passes the final list as space-separated arguments. StartCalculation then
 * connects to _ports[serviceNumber], sends the service's protocol version and message, and reads
 * replies. Status 0 reports progress, a negative status ends with an error, and any other value
 * hands the reader to the service. The whole exchange is bounded by a 30-minute wait, after which
 * the service's timeout handler runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using Common;
using CommonServiceLocator;
using SydeNo.Logging;

namespace SydeNo.InterProcessCommunication.UserInterface
{
    public class KernelCaller :IKernelCaller
    {
        private List<int> _ports;
        private readonly string _processName;
        private System.Diagnostics.Process _kernelServer;
        /// <summary>
        /// Milliseconds: 1800000 ms is 30 minutes for the whole exchange task.
        /// </summary>
        private const int TimeOut = 1800000;

        private readonly System.Threading.Mutex _kernelServerMutex = new System.Threading.Mutex();
        /// <summary>
        /// Twenty attempts 500 ms apart give a newly started server about 10 seconds to begin
        /// listening.
        /// </summary>
        private static readonly int SOCKET_CONNECTION_ATTEMPT_COUNT = 20;
        private static readonly int SOCKET_CONNECTION_ATTEMPT_DELAY = 500;

        public KernelCaller(string processName, List<int> ports)
        {
            _processName = processName;
            _ports = ports;
        }

        public void StartCalculation(int serviceNumber, IKernelCallerService service)
        {
            // An index past the port list returns without starting the server or touching the
            // service.
            if (serviceNumber >= _ports.Count)
            {
                return;
            }
            LaunchKernelServer();
            // Wait returns false only if the task has not finished within TimeOut. Early returns
            // inside the task count as finished, so they do not reach HandleTimeOut.
            if (!System.Threading.Tasks.Task.Run(() =>
            {
                TcpClient tcpClient = new TcpClient();
                int i;
                for (i = 0; i < SOCKET_CONNECTION_ATTEMPT_COUNT; i++)
                {
                    try
                    {
                        tcpClient.Connect("127.0.0.1", _ports[serviceNumber]);
                    }
                    catch (Exception)
                    {
                        System.Threading.Thread.Sleep(SOCKET_CONNECTION_ATTEMPT_DELAY);
                        continue;
                    }
                    break;
                }

                // i reaches the attempt count only when every Connect threw, because a successful
                // attempt breaks out earlier.
                if (i == SOCKET_CONNECTION_ATTEMPT_COUNT)
                {
                    ServiceLocator.Current.GetInstance<ILoggerService>().Error("Cannot connect to server, timeout expired");
                    return;
                }

                NetworkStream stream = tcpClient.GetStream();

                // The header uses the service's OutputProtocolVersion, which the server compares
                // with its own InputProtocolVersion.
                byte[] protocolVersionMessage = InterProcessUtils.GetSmallMessage(new List<ValueType> { service.OutputProtocolVersion });
                byte[] msg = service.GetMessageFromInput();
                byte[] mergedMessage = new byte[protocolVersionMessage.Length + msg.Length];
                protocolVersionMessage.CopyTo(mergedMessage, 0);
                msg.CopyTo(mergedMessage, protocolVersionMessage.Length);

                msg = mergedMessage;
                stream.Write(msg, 0, msg.Length);
                stream.Flush();

                int recSuc;
                List<byte> data = new List<byte>();
                byte[] buffer = new byte[2000000];
                int count = 0;
                BinaryReader reader = null;
                do
                {
                    data.Clear();
                    int totalCount = 0;
                    // The loop stops only after a Read returns 0 with nothing buffered. For a
                    // NetworkStream this means the remote side has closed the connection.
                    do
                    {
                        count = stream.Read(buffer, 0, buffer.Length);
                        totalCount += count;
                        for (int j = 0; j < count; j++)
                        {
                            data.Add(buffer[j]);
                        }
                    } while (stream.DataAvailable || count > 0);

                    MemoryStream memoryStream = new MemoryStream(data.ToArray());
                    reader = new BinaryReader(memoryStream);
                    int protocolVersion = reader.ReadInt32();
                    if (protocolVersion != service.InputProtocolVersion)
                    {
                        ServiceLocator.Current.GetInstance<ILoggerService>().Error($"Wrong protocol version {protocolVersion} should be {service.InputProtocolVersion}");
                        return;
                    }

                    recSuc = reader.ReadInt32();
                    // Status 0 is read as a progress report only when more than 16 bytes arrived.
                    // Otherwise the outer loop reads again.
                    if (recSuc == 0 && totalCount > 16)
                    {
                        double percentage = reader.ReadDouble();
                        service.ReceiveAdvancement(percentage);
                    }
                    else if (recSuc < 0)
                    {
                        ServiceLocator.Current.GetInstance<ILoggerService>().Error("Problem reading data");
                        return;
                    }
                } while (recSuc == 0);

                service.ComputeOutputFromString(reader);
                tcpClient.Close();
            }).Wait(TimeOut))
            {
                var log = ServiceLocator.Current.GetInstance<ILoggerService>();
                service?.HandleTimeOut();
                log.Info("Server timed out");
            }
        }

        /// <summary>
        /// For each port in turn, this adds one until the port matches none of the active TCP
        /// listeners and appears only once in the list. The listener snapshot is taken once, before
        /// the loop. For example, with [5000, 5000] and a listener on 5000, the first entry becomes
        /// 5001. The second entry moves from 5000 to 5001, which is now a duplicate, and then to
        /// 5002.
        /// </summary>
        private void GetPorts()
        {
            var logger = ServiceLocator.Current.GetInstance<ILoggerService>();
            logger.Debug("Looking for port for kernel server");
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            var properties = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties();
            var tcpEndPoints = properties.GetActiveTcpListeners();
            for (int i = 0; i < _ports.Count; i++)
            {
                bool free = false;
                while (!free)
                {
                    free = true;
                    foreach (var tcpEndPoint in tcpEndPoints)
                    {
                        if (tcpEndPoint.Port == _ports[i] || _ports.Count(x => x == _ports[i]) > 1)
                        {
                            free = false;
                            _ports[i]++;
                            break;
                        }
                    }
                }
            }
            logger.Debug($"Looking for port time : {sw.ElapsedMilliseconds} ms");
        }

        private void LaunchKernelServer()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("Starting server process");
            // The mutex lets only one caller at a time check the process and launch it, so
            // concurrent calculations start a single server.
            _kernelServerMutex.WaitOne();
            // A server that has exited, for example after its idle shutdown, is replaced by a new
            // process on freshly checked ports.
            if (_kernelServer == null || _kernelServer.HasExited)
            {
                _kernelServer = new System.Diagnostics.Process();
                string args = string.Empty;
                GetPorts();
                foreach (var port in _ports)
                {
                    // Produces, for example, "5001 5002 " for two ports, one argument per service
                    // in list order.
                    args += $"{port} ";
                }
                _kernelServer.StartInfo.Arguments = args;
                _kernelServer.StartInfo.FileName = _processName;
                _kernelServer.StartInfo.UseShellExecute = false;
                _kernelServer.Start();
            }
            _kernelServerMutex.ReleaseMutex();
        }

        /// <summary>
        /// Killing a process that has already exited throws, and that exception is ignored here.
        /// </summary>
        ~KernelCaller()
        {
            if (_kernelServer != null)
            {
                try
                {
                    _kernelServer?.Kill();
                }
                catch (Exception)
                {
                    //Nothing to do
                }
            }
        }
    }
}
