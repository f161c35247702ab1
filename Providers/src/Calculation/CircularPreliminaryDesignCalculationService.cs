/*
 * Runs a circular preliminary-design calculation through the kernel exchange base class. The class
 * is internal to its assembly. It turns the input into a byte message and reads the reply back
 * with one results deserializer. Both protocol versions are 1.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Threading;
using ScageBusinessLibrary.KernelExchange;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Serialization;
using SydeNo.InterProcessCommunication;
using SydeNo.InterProcessCommunication.UserInterface;

namespace Providers.Calculation
{
    class CircularPreliminaryDesignCalculationService : KernelCallerService<IModule1CircularPreliminaryDesignInput, IModule1CircularPreliminaryDesignResults>
    {


        /// <summary>
        /// Passing no progress callback installs a lambda that ignores the value, so the base class
        /// can report progress without a null check.
        /// </summary>
        public CircularPreliminaryDesignCalculationService(IModule1CircularPreliminaryDesignInput input, Action<double> receiveAdvancement = null) : base(input, receiveAdvancement ?? (_ => { }))
        {
        }

        public override int OutputProtocolVersion
        {
            get
            {
                return 1;
            }
        }

        public override int InputProtocolVersion
        {
            get
            {
                return 1;
            }
        }


        public override byte[] GetMessageFromInput()
        {
            var output = new MemoryStream();
            // The stream is read only after the writer's using block ends. Disposing the writer
            // flushes its buffer, and ToArray still works on the closed MemoryStream.
            using (var writer = new BinaryWriter(output))
            {
                _input.Serialize(writer);
            }
            return output.ToArray();
        }

        protected override IModule1CircularPreliminaryDesignResults GetOutputFromString(BinaryReader reader)
        {
            // The reply holds one results object, read in a single call rather than as a counted
            // list.
            return SerializationUtils.DeserializeModule1CircularPreliminaryDesignResults(reader);
        }
    }
}
