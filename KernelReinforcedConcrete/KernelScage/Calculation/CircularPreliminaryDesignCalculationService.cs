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
    /// Circular preliminary design: for each pile, the smallest diameter and steel ratio that carry its torsors.
    /// </summary>
    public class CircularPreliminaryDesignCalculationService : KernelService<IModule1CircularPreliminaryDesignInput, IModule1CircularPreliminaryDesignResults>
    {
        public CircularPreliminaryDesignCalculationService(int portNumber) : base(portNumber) { }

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

        protected override IModule1CircularPreliminaryDesignInput GetInputFromMessage(BinaryReader reader)
        {
            return reader.DeserializeModule1CircularPreliminaryDesignInput();
        }

        protected override IModule1CircularPreliminaryDesignResults GetResult(IModule1CircularPreliminaryDesignInput input)
        {
            return new CircularPreliminaryDesignService().Calculate(input);
        }

        protected override void WriteResultToOutput(IModule1CircularPreliminaryDesignResults output, BinaryWriter writer)
        {
            output.Serialize(writer);
        }
    }
}
