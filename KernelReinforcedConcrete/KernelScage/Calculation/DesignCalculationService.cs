using System.Collections.Generic;
using System.IO;
using KernelReinforcedConcrete.Rectangular;
using ScageBusinessLibrary.KernelExchange;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Serialization;
using SydeNo.InterProcessCommunication.Kernel;

namespace KernelScage.Calculation
{
    /// <summary>
    /// Designs the rectangular design lines: one result per section.
    /// </summary>
    public class DesignCalculationService : KernelService<IDesignCalculationInput, List<ISectionResults>>
    {
        public DesignCalculationService(int portNumber) : base(portNumber) { }

        /// <summary>
        /// Protocol version 2, the one the desktop program's caller service sends and expects.
        /// </summary>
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

        protected override IDesignCalculationInput GetInputFromMessage(BinaryReader reader)
        {
            return reader.DeSerializeDesignCalculationInput();
        }

        protected override List<ISectionResults> GetResult(IDesignCalculationInput input)
        {
            return new RectangularDesignLinesService().Calculate(input);
        }

        protected override void WriteResultToOutput(List<ISectionResults> output, BinaryWriter writer)
        {
            // A count of sections, then each section, as DesignCalculationCaller reads them.
            writer.Write(output.Count);
            foreach (var sectionResults in output)
            {
                sectionResults.Serialize(writer);
            }
        }
    }
}
