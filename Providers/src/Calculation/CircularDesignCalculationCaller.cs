/*
 * Runs a circular-section design calculation through the kernel exchange base class. The input
 * object is written to a byte array for the outgoing message, and the reply is read back as a
 * count-prefixed list of circular load-section results. Both directions report protocol version 1.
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
using ScageBusinessLibrary.Results.Circular;

namespace Providers.Calculation
{
    public class CircularDesignCalculationCaller : KernelCallerService<ICircularDesignCalculationInput, List<ICircularLoadSectionResult>>, ICircularDesignCalculationCaller
    {
        /// <summary>
        /// A null progress callback is swapped for a no-op lambda, so the base class always gets a
        /// callable delegate.
        /// </summary>
        public CircularDesignCalculationCaller(ICircularDesignCalculationInput input, Action<double> receiveAdvancement = null) : base(input, receiveAdvancement ?? (_ => { }))
        {
        }

        public override byte[] GetMessageFromInput()
        {
            var output = new MemoryStream();
            // Disposing the writer flushes it and closes the memory stream before ToArray runs.
            // MemoryStream still allows ToArray once closed, so the returned bytes hold the whole
            // serialized input.
            using (var writer = new BinaryWriter(output))
            {
                _input.Serialize(writer);
            }
            return output.ToArray();
        }

        protected override List<ICircularLoadSectionResult> GetOutputFromString(BinaryReader reader)
        {
            List<ICircularLoadSectionResult> sectionResults = new List<ICircularLoadSectionResult>();
            // The reply starts with an Int32 element count, so a count of 3 reads three records in
            // turn from the same reader. A count of zero or below never enters the loop and yields
            // an empty list.
            int lCount = reader.ReadInt32();
            for (int i = 0; i < lCount; ++i)
            {
                // Every element is read with the same two flags set, so no record is decoded
                // differently from another.
                sectionResults.Add(SerializationUtils.DeSerializeCircularLoadSectionResults(reader, true /* toujours true */, true/* toujours true */));
            }
            return sectionResults;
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
    }
}
