using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results;
using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    /// <summary>
    /// Rectangular wall inputs. The SLS stress limits and the maximum crack widths are each set
    /// separately for the left and right sides.
    /// </summary>
    public interface IRectangularDesignParameters : IDesignParameters
    {
        ILoadsSection LoadSection { get; set; }

        EnumBendingMode BendingMode { get; set; }

        ISteelPositions SteelPositionModule1 { get; set; }

        /// <summary>
        /// Stress for SLS where tensioned
        /// </summary>
        Pressure SlsSigmaLeft { get; set; }

        /// <summary>
        /// Stress for SLS where tensioned
        /// </summary>
        Pressure SlsSigmaRight { get; set; }

        ISteelSectionsSet PracticalSteelSectionsSet { get; set; }

        Length WkMaxLeft { get; set; }

        Length WkMaxRight { get; set; }

        ICrackOpeningInputParameters CrackOpeningInputParameters { get; set; }
    }

    /// <summary>
    /// Both steel depths are settable Lengths, one for the bottom layer and one for the top layer.
    /// </summary>
    public interface ISteelPositions
    {
        /// <summary>
        /// else dMax
        /// </summary>
        Length Dbottom { get; set; }

        /// <summary>
        /// else dMin
        /// </summary>
        Length Dtop { get; set; }
    }
}
