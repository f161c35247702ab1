/*
 * Runs a circular interaction-diagram calculation through the kernel exchange base class. The
 * input is serialized into bytes for the request, and the whole reply is handed to one
 * deserializer that builds a single results object. Version 1 is reported for both input and
 * output.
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
    public class CircularInteractionDiagramCalculationService : KernelCallerService<IModule1CircularInteractionDiagramInput, IModule1CircularInteractionDiagramResults>
    {
        /// <summary>
        /// A missing progress callback becomes an empty lambda, so progress reports never reach a
        /// null delegate.
        /// </summary>
        public CircularInteractionDiagramCalculationService(IModule1CircularInteractionDiagramInput input, Action<double> receiveAdvancement = null) : base(input, receiveAdvancement ?? (_ => { }))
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
            // The writer is disposed before ToArray. That flush makes sure every byte written by
            // the input's Serialize is in the array.
            using (var writer = new BinaryWriter(output))
            {
                _input.Serialize(writer);
            }
            return output.ToArray();
        }

        protected override IModule1CircularInteractionDiagramResults GetOutputFromString(BinaryReader reader)
        {
            // The whole reply is read by one call, with no count prefix. The reader's position
            // after this call depends only on that deserializer.
            return SerializationUtils.DeserializeModule1CircularInteractionDiagramResults(reader);
        }
    }
}
