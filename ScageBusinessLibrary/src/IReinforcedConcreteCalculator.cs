/*
 * Gives read-only access to what a reinforced concrete calculation uses: the calculation
 * parameters, the wall material, and separate lists of rectangular and circular design parameters.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;

namespace ScageBusinessLibrary
{
    public interface IReinforcedConcreteCalculator
    {
        ICalculationParameters CalculationParameters { get; }

        IWallMaterial WallMaterial { get; }

        List<IRectangularDesignParameters> DesignParameters { get; }
        List<ICircularDesignParameters> CircularDesignParameters { get; }
    }
}
