using System;
using System.Collections.Generic;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Wall;

namespace ScageBusinessLibrary
{
    /// <summary>
    /// The cross-section calculator: its section and material, and the rectangular and circular
    /// design parameter sets (the calculation lines). Both lists start empty.
    /// </summary>
    [Serializable]
    public class ReinforcedConcreteCalculator : IReinforcedConcreteCalculator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="calculationParameters">The section</param>
        /// <param name="wallMaterial">The material</param>
        public ReinforcedConcreteCalculator(ICalculationParameters calculationParameters, IWallMaterial wallMaterial)
        {
            CalculationParameters = calculationParameters;
            WallMaterial = wallMaterial;
        }

        public ICalculationParameters CalculationParameters { get; }

        public IWallMaterial WallMaterial { get; }

        public List<IRectangularDesignParameters> DesignParameters { get; } = new List<IRectangularDesignParameters>();

        public List<ICircularDesignParameters> CircularDesignParameters { get; } = new List<ICircularDesignParameters>();
    }
}
