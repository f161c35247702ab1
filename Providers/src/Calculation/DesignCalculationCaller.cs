/*
 * Runs a design calculation for rectangular sections through the kernel exchange base class. The
 * input is serialized into the request bytes, and the reply comes back as an Int32 count followed
 * by that many section result records. Input and output both report protocol version 2, unlike the
 * circular callers, which report 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ScageBusinessLibrary.KernelExchange;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Serialization;
using SydeNo.InterProcessCommunication;
using SydeNo.InterProcessCommunication.UserInterface;
using System.IO;
using ScageBusinessLibrary.Results.Design;

namespace Providers.Calculation
{
    public class DesignCalculationCaller : KernelCallerService<IDesignCalculationInput, List<ISectionResults>>, IDesignCalculationCaller
    {
        /// <summary>
        /// A null progress callback is replaced by a do-nothing lambda before it reaches the base
        /// constructor.
        /// </summary>
        public DesignCalculationCaller(IDesignCalculationInput input, Action<double> receiveAdvancement = null) : base(input, receiveAdvancement ?? (_ => { }))
        {
        }

        public override byte[] GetMessageFromInput()
        {
            var output = new MemoryStream();
            // Disposing the writer first flushes pending bytes into the stream. ToArray is legal
            // on the closed MemoryStream, so the whole serialized input is returned.
            using (var writer = new BinaryWriter(output))
            {
                _input.Serialize(writer);
            }
            return output.ToArray();
        }

        protected override List<ISectionResults> GetOutputFromString(BinaryReader reader)
        {
            List<ISectionResults> sectionResults = new List<ISectionResults>();
            // The count comes first in the reply. For example, 2 reads two section records, and 0
            // or a negative value returns an empty list.
            int lCount = reader.ReadInt32();
            for (int i = 0; i < lCount; ++i)
            {
                // Every element is read with the rectangular-section design deserializer, which
                // advances the shared reader past one record.
                sectionResults.Add(SerializationUtils.DeSerializeDesignRectangularSectionResults(reader));
            }
            return sectionResults;
        }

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
    }
}
