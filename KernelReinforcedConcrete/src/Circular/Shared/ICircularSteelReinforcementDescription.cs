using ScageBusinessLibrary.CircularCage;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace KernelReinforcedConcrete.Circular.Shared
{
    public enum EnumCircularSteelReinforcementDistribution
    {
        Discrete,
        Continuous,
    }

    /// <summary>
    /// Properties marked Continuous apply only when SteelReinforcementDistribution is Continuous.
    /// </summary>
    public interface ICircularSteelReinforcementDescription
    {
        /// <summary>
        /// Nominal positioned bars
        /// </summary>
        List<IPositionedBarType> PositionedBars { get; set; }

        /// <summary>
        /// Available section area ratio for each of the steel bars
        /// </summary>
        List<double> AvailableSectionRatio { get; set;}

        /// <summary>
        /// Steel ring section ratio in comparison with the hole section in case of SteelReinforcementDistribution is Continuous
        /// </summary>
        double ContinuousSteelRatio { get; set; }

        /// <summary>
        /// Steel radius position from the edge of the wall section in case of SteelReinforcementDistribution is Continuous
        /// </summary>
        Length ContinuousSteelPositionFromSectionEdge { get; }

        /// <summary>
        /// DISCRTE : Steel section is defined by IPositionedBarType from ScageBusinessLibrary
        /// CONTINUOUS : Steel section is defined by a linear density of steel
        /// </summary>
        EnumCircularSteelReinforcementDistribution SteelReinforcementDistribution { get; set; }

        /// <summary>
        /// Steel ring linear density in meters²/meters in case of SteelReinforcementDistribution is Continuous
        /// </summary>
        Area ContinuousSteelLinearDensity { get; }

        /// <summary>
        /// Nominal steel reinforcement section
        /// </summary>
        Area SteelTotalArea { get; set; }

        /// <summary>
        /// Steel circular ring radius position from the center of the wall section in case of SteelReinforcementDistribution is Continuous
        /// </summary>
        Length ContinuousSteelPositionFromCenter { get; }
    }
}
