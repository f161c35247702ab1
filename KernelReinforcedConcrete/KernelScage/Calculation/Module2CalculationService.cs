/*
 * Kernel service for rectangular module 2, created by Program on the third port. It reads an
 * IModule2RectangularInput, checks it with a new RectangularModule2Service, and serializes the
 * cage results back.
 */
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
    /// Rectangular module 2: checks the rectangular cage against the phases of every envelope.
    /// </summary>
    public class Module2CalculationService : KernelService<IModule2RectangularInput, IRectangularCageResults>
    {
        /// <summary>
        /// The port is handed unchanged to the KernelService base.
        /// </summary>
        public Module2CalculationService(int portNumber) : base(portNumber) { }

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

        /// <summary>
        /// Both directions use protocol version 2, like the other rectangular services.
        /// </summary>
        public override int InputProtocolVersion
        {
            get
            {
                return 2;
            }
        }

        protected override IModule2RectangularInput GetInputFromMessage(BinaryReader reader)
        {
            return reader.DeSerializeModule2Input();
        }

        protected override IRectangularCageResults GetResult(IModule2RectangularInput input)
        {
            // A fresh service for each request keeps one calculation from affecting the next.
            return new RectangularModule2Service().Calculate(input);
        }

        protected override void WriteResultToOutput(IRectangularCageResults output, BinaryWriter writer)
        {
            // The cage results serialize themselves, with no count before them.
            output.Serialize(writer);
        }
    }
}
