/*
 * Kernel service for circular module 1, created by Program on the fifth port. It reads an
 * IModule1CircularInput from the message, runs a new CircularModule1Service on it, and writes the
 * results back with their own Serialize.
 */
using System.Collections.Generic;
using System.IO;
using KernelReinforcedConcrete.Circular;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Serialization;
using SydeNo.InterProcessCommunication.Kernel;

namespace KernelScage.Calculation
{
    /// <summary>
    /// Circular module 1: the phases of an envelope against the circular cage.
    /// </summary>
    public class Module1CircularCalculationService : KernelService<IModule1CircularInput, IModule1CircularResults>
    {
        /// <summary>
        /// The port is handed unchanged to the KernelService base.
        /// </summary>
        public Module1CircularCalculationService(int portNumber) : base(portNumber) { }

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

        /// <summary>
        /// Input and output are both at protocol version 1.
        /// </summary>
        public override int InputProtocolVersion
        {
            get
            {
                return 1;
            }
        }

        protected override IModule1CircularInput GetInputFromMessage(BinaryReader reader)
        {
            return reader.DeserializeModule1CircularInput();
        }

        protected override IModule1CircularResults GetResult(IModule1CircularInput input)
        {
            // A fresh service for each request keeps one calculation from affecting the next.
            return new CircularModule1Service().Calculate(input);
        }

        protected override void WriteResultToOutput(IModule1CircularResults output, BinaryWriter writer)
        {
            // The whole result object writes itself, with no count before it.
            output.Serialize(writer);
        }
    }
}
