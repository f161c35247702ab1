/*
 * Kernel service for circular interaction diagrams. It reads the input from the message, computes
 * it with a new CircularInteractionDiagramService, and serializes the whole result back. Program
 * creates it on the seventh port given on the command line.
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
    /// Circular interaction diagrams for each diameter and steel ratio of the research parameters.
    /// </summary>
    public class CircularInteractionDiagramCalculationService : KernelService<IModule1CircularInteractionDiagramInput, IModule1CircularInteractionDiagramResults>
    {
        /// <summary>
        /// The port is handed unchanged to the KernelService base.
        /// </summary>
        public CircularInteractionDiagramCalculationService(int portNumber) : base(portNumber) { }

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
        /// The input version is declared apart from the output version; both are 1 here.
        /// </summary>
        public override int InputProtocolVersion
        {
            get
            {
                return 1;
            }
        }

        protected override IModule1CircularInteractionDiagramInput GetInputFromMessage(BinaryReader reader)
        {
            return reader.DeserializeModule1CircularInteractionDiagramInput();
        }

        protected override IModule1CircularInteractionDiagramResults GetResult(IModule1CircularInteractionDiagramInput input)
        {
            // A new service is built for each request, so no state carries over between calls.
            return new CircularInteractionDiagramService().Calculate(input);
        }

        protected override void WriteResultToOutput(IModule1CircularInteractionDiagramResults output, BinaryWriter writer)
        {
            // The result serializes itself, with no count written first, unlike the design
            // services' lists.
            output.Serialize(writer);
        }
    }
}
