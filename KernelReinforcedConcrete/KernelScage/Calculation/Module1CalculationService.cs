using System.Collections.Generic;
using System.IO;
using KernelReinforcedConcrete.Rectangular;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Serialization;
using SydeNo.InterProcessCommunication.Kernel;

namespace KernelScage.Calculation
{
    /// <summary>
    /// Rectangular module 1: the steel sections each phase of an envelope needs, one result per phase.
    /// </summary>
    public class Module1CalculationService : KernelService<IModule1RectangularInput, List<IPhaseResult>>
    {
        public Module1CalculationService(int portNumber) : base(portNumber) { }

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

        protected override IModule1RectangularInput GetInputFromMessage(BinaryReader reader)
        {
            return reader.DeSerializeModule1Input();
        }

        protected override List<IPhaseResult> GetResult(IModule1RectangularInput input)
        {
            return new RectangularModule1Service().Calculate(input);
        }

        protected override void WriteResultToOutput(List<IPhaseResult> output, BinaryWriter writer)
        {
            // A count of phases, then each phase result, as the program's Providers.Calculation.Module1CalculationService reads them.
            writer.Write(output.Count);
            foreach (var phaseResult in output)
            {
                phaseResult.Serialize(writer);
            }
        }
    }
}
