using System;
using System.Collections.Generic;
using System.Linq;
using KernelScage.Calculation;
using SydeNo.InterProcessCommunication.Kernel;

namespace KernelScage
{
    /// <summary>
    /// The calculation process started by the desktop program: KernelScage port0 port1 ... port6. Each port serves one
    /// calculation, in the order of the calculation provider's identifiers (0 design lines, 1 rectangular module 1,
    /// 2 rectangular module 2, 3 circular design, 4 circular module 1, 5 circular preliminary design, 6 circular
    /// interaction diagram).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            List<int> ports = args.Select(int.Parse).ToList();
            if (ports.Count < 7)
            {
                Console.Error.WriteLine("Usage: KernelScage <port0> <port1> <port2> <port3> <port4> <port5> <port6>");
                Environment.Exit(1);
            }

            var services = new List<IKernelService>()
            {
                new DesignCalculationService(ports[0]),
                new Module1CalculationService(ports[1]),
                new Module2CalculationService(ports[2]),
                new CircularDesignCalculationService(ports[3]),
                new Module1CircularCalculationService(ports[4]),
                new CircularPreliminaryDesignCalculationService(ports[5]),
                new CircularInteractionDiagramCalculationService(ports[6])
            };

            new KernelServer(services).Start();
        }
    }
}
