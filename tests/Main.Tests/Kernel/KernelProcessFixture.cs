/*
 * Sets up the kernel tests' shared state and cleans up after them. It registers a locator that
 * resolves only the logger, but only if no locator is set yet. It then asks the system for seven
 * free loopback ports and builds a KernelCaller with them. Run passes a caller service to
 * StartCalculation and returns that service's Output. Dispose reads the caller's private process
 * field and kills the process if it is still running.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using CommonServiceLocator;
using ScageBusinessLibrary.Wall;
using SydeNo.InterProcessCommunication.UserInterface;
using SydeNo.Logging;

namespace Main.Tests.Kernel
{
    /// <summary>
    /// Starts the kernel process as the calculation provider does: a KernelCaller on "KernelScage.exe" with seven ports,
    /// here free ports of 127.0.0.1. The process is stopped when the tests are done.
    /// </summary>
    public class KernelProcessFixture : IDisposable
    {
        public KernelProcessFixture()
        {
            // A locator that is already set is kept, so this fixture does not replace the one
            // other tests rely on.
            if (!ServiceLocator.IsLocationProviderSet)
            {
                var logger = new LoggerService("KernelTests");
                ServiceLocator.SetLocatorProvider(() => new LoggerLocator(logger));
            }
            Ports = new List<int>();
            var listeners = new List<TcpListener>();
            for (int i = 0; i < 7; i++)
            {
                // Port 0 makes the system pick a free port. All seven listeners stay open until
                // the loop ends, so the seven ports differ.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                listeners.Add(listener);
                Ports.Add(((IPEndPoint)listener.LocalEndpoint).Port);
            }
            // The listeners are stopped so that their ports are free when handed to the caller.
            listeners.ForEach(x => x.Stop());
            Caller = new KernelCaller("KernelScage.exe", Ports);
        }

        public List<int> Ports { get; }

        public KernelCaller Caller { get; }

        /// <summary>
        /// Runs one calculation through the program's caller service and returns what it read back.
        /// </summary>
        public TOutput Run<TInput, TOutput>(int serviceNumber, KernelCallerService<TInput, TOutput> service) where TInput : class where TOutput : class
        {
            Caller.StartCalculation(serviceNumber, service);
            return service.Output;
        }

        public static WallMaterial NewWallMaterial()
        {
            return new WallMaterial(new Concrete() { ConcreteName = "C30/37" }, new Steel());
        }

        public void Dispose()
        {
            // The process is reached by reflection on a non-public field, so renaming that field
            // makes GetField return null and this line throw.
            var process = (System.Diagnostics.Process)typeof(KernelCaller).GetField("_kernelServer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Caller);
            if (process != null && !process.HasExited)
            {
                process.Kill();
            }
        }

        private class LoggerLocator : ServiceLocatorImplBase
        {
            private readonly ILoggerService _logger;

            public LoggerLocator(ILoggerService logger) => _logger = logger;

            protected override object DoGetInstance(Type serviceType, string key) => serviceType == typeof(ILoggerService) ? _logger : null;

            /// <summary>
            /// The result always holds exactly one item, which is null for any type other than
            /// ILoggerService.
            /// </summary>
            protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => new[] { DoGetInstance(serviceType, null) };
        }
    }
}
