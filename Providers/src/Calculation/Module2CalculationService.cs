/*
 * Runs the rectangular Module2 calculation through the kernel exchange base class. The input is
 * written into a byte array for the request, and the reply is read as one rectangular cage results
 * object. Version 2 is reported in both directions.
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
    public class Module2CalculationService : KernelCallerService<IModule2RectangularInput, IRectangularCageResults>
    {
        /// <summary>
        /// A null progress callback is turned into a lambda that discards its argument.
        /// </summary>
        public Module2CalculationService(IModule2RectangularInput input, Action<double> receiveAdvancement = null) : base(input, receiveAdvancement ?? (_ => { })) { }

        public override int OutputProtocolVersion
        {
            get
            {
                return 2;
            }
        }

        public override int InputProtocolVersion
        {
            get
            {
                return 2;
            }
        }


        public override byte[] GetMessageFromInput()
        {
            var output = new MemoryStream();
            // Disposing the writer flushes it into the stream, and ToArray then copies the full
            // serialized input.
            using (var writer = new BinaryWriter(output))
            {
                _input.Serialize(writer);
            }
            return output.ToArray();
        }

        protected override IRectangularCageResults GetOutputFromString(BinaryReader reader)
        {
            // A single cage results object is read from the reply, with no count prefix.
            return SerializationUtils.DeSerializeCageResult(reader);
        }
    }
}
