/*
 * Runs the rectangular Module1 calculation through the kernel exchange base class. The input is
 * serialized into the request bytes, and the reply is read as an Int32 count followed by that many
 * phase results. Version 2 is reported for input and output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Serialization;
using SydeNo.InterProcessCommunication;
using SydeNo.InterProcessCommunication.UserInterface;

namespace Providers.Calculation
{
    public class Module1CalculationService : KernelCallerService<IModule1RectangularInput, List<IPhaseResult>>
    {
        /// <summary>
        /// Without a progress callback, a no-op lambda is passed on, so the base class never holds
        /// a null delegate.
        /// </summary>
        public Module1CalculationService(IModule1RectangularInput input, Action<double> receiveAdvancement = null) : base(input, receiveAdvancement ?? (_ => { })) { }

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
            // The using block disposes the writer and flushes its bytes into the memory stream
            // before ToArray copies them out.
            using (var writer = new BinaryWriter(output))
            {
                _input.Serialize(writer);
            }
            return output.ToArray();
        }

        protected override List<IPhaseResult> GetOutputFromString(BinaryReader reader)
        {
            List<IPhaseResult> results = new List<IPhaseResult>();
            // The count prefixes the records. A count of 4 reads four phase results in order, and
            // a count of zero or below gives an empty list.
            int lCount = reader.ReadInt32();
            for (int i = 0; i < lCount; ++i)
            {
                // Each call consumes one phase record from the shared reader, so the records must
                // be read in order.
                results.Add(SerializationUtils.DeSerializePhaseResult(reader));
            }
            return results;
        }
    }
}
