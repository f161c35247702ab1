/*
 * Runs the circular Module1 calculation through the kernel exchange base class. The constructor
 * captures whether the input asks for the reinforced-concrete calculation. That captured flag
 * later steers how the single reply object is deserialized. Both protocol versions are 1.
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
    public class Module1CircularCalculationService : KernelCallerService<IModule1CircularInput, IModule1CircularResults>
    {
        /// <summary>
        /// Holds the input's DoReinforcedConcreteCalculation value as it was when this service was
        /// built. Only GetOutputFromString reads it.
        /// </summary>
        private bool _getCageResult;

        public Module1CircularCalculationService(IModule1CircularInput input, Action<double> receiveAdvancement = null) : base(input, receiveAdvancement ?? (_ => { })) {
            // The flag is read once here, so changing the input's flag after construction does not
            // change how the reply is decoded.
            _getCageResult = input.DoReinforcedConcreteCalculation;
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
            // The writer is disposed before ToArray so its buffered bytes reach the memory stream.
            using (var writer = new BinaryWriter(output))
            {
                _input.Serialize(writer);
            }
            return output.ToArray();
        }

        protected override IModule1CircularResults GetOutputFromString(BinaryReader reader)
        {
            // The reply is decoded with the flag taken at construction, so the reader's expected
            // layout follows the input's setting from that moment.
            return SerializationUtils.DeSerializeModule1CircularResults(reader, _getCageResult);
        }
    }
}
