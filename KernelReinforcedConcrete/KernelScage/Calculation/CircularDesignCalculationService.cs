using System.Collections.Generic;
using System.IO;
using KernelReinforcedConcrete.Circular;
using ScageBusinessLibrary.KernelExchange;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Serialization;
using SydeNo.InterProcessCommunication.Kernel;

namespace KernelScage.Calculation
{
    /// <summary>
    /// Checks a circular section under each load of its design parameters.
    /// </summary>
    public class CircularDesignCalculationService : KernelService<ICircularDesignCalculationInput, List<ICircularLoadSectionResult>>
    {
        public CircularDesignCalculationService(int portNumber) : base(portNumber) { }

        /// <summary>
        /// Protocol version 1, the one the desktop program's caller service sends and expects.
        /// </summary>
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

        protected override ICircularDesignCalculationInput GetInputFromMessage(BinaryReader reader)
        {
            return reader.DeSerializeCircularDesignCalculationInput();
        }

        protected override List<ICircularLoadSectionResult> GetResult(ICircularDesignCalculationInput input)
        {
            return new CircularDesignLinesService().Calculate(input);
        }

        protected override void WriteResultToOutput(List<ICircularLoadSectionResult> output, BinaryWriter writer)
        {
            // A count of load sections, then each result with its ULS, SLS and SLS interaction diagram parts, as
            // CircularDesignCalculationCaller reads them.
            writer.Write(output.Count);
            foreach (var loadSectionResult in output)
            {
                loadSectionResult.Serialize(true, true, writer);
            }
        }
    }
}
