using System;
using System.Collections.Generic;
using System.IO;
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
            if (!ServiceLocator.IsLocationProviderSet)
            {
                var logger = new LoggerService("KernelTests");
                ServiceLocator.SetLocatorProvider(() => new LoggerLocator(logger));
            }
            Ports = new List<int>();
            var listeners = new List<TcpListener>();
            for (int i = 0; i < 7; i++)
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                listeners.Add(listener);
                Ports.Add(((IPEndPoint)listener.LocalEndpoint).Port);
            }
            listeners.ForEach(x => x.Stop());
            Caller = new KernelCaller("KernelScage.exe", Ports);
        }

        public List<int> Ports { get; }

        public KernelCaller Caller { get; }

        /// <summary>
        /// Runs one calculation and returns what the caller service read back.
        /// </summary>
        public TOutput Run<TInput, TOutput>(int serviceNumber, TInput input, int protocolVersion, Action<TInput, BinaryWriter> write,
            Func<BinaryReader, TOutput> read) where TInput : class where TOutput : class
        {
            var service = new CallerService<TInput, TOutput>(input, protocolVersion, write, read);
            Caller.StartCalculation(serviceNumber, service);
            return service.Output;
        }

        public static WallMaterial NewWallMaterial()
        {
            return new WallMaterial(new Concrete() { ConcreteName = "C30/37" }, new Steel());
        }

        public void Dispose()
        {
            var process = (System.Diagnostics.Process)typeof(KernelCaller).GetField("_kernelServer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Caller);
            if (process != null && !process.HasExited)
            {
                process.Kill();
            }
        }

        private class CallerService<TInput, TOutput> : KernelCallerService<TInput, TOutput> where TInput : class where TOutput : class
        {
            private readonly int _protocolVersion;
            private readonly Action<TInput, BinaryWriter> _write;
            private readonly Func<BinaryReader, TOutput> _read;

            public CallerService(TInput input, int protocolVersion, Action<TInput, BinaryWriter> write, Func<BinaryReader, TOutput> read) : base(input, x => { })
            {
                _protocolVersion = protocolVersion;
                _write = write;
                _read = read;
            }

            public override int OutputProtocolVersion => _protocolVersion;

            public override int InputProtocolVersion => _protocolVersion;

            public override byte[] GetMessageFromInput()
            {
                var output = new MemoryStream();
                using (var writer = new BinaryWriter(output))
                {
                    _write(_input, writer);
                }
                return output.ToArray();
            }

            protected override TOutput GetOutputFromString(BinaryReader reader) => _read(reader);
        }

        private class LoggerLocator : ServiceLocatorImplBase
        {
            private readonly ILoggerService _logger;

            public LoggerLocator(ILoggerService logger) => _logger = logger;

            protected override object DoGetInstance(Type serviceType, string key) => serviceType == typeof(ILoggerService) ? _logger : null;

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => new[] { DoGetInstance(serviceType, null) };
        }
    }
}
