/*
 * Holds shared tolerances, step sizes and iteration limits as unit-typed values. It also defines a
 * small record of one positioned bar's distance to the neutral axis and its stress status.
 */
using UnitsNet;

namespace KernelReinforcedConcrete.Shared
{
    public static class ConstantValues
    {
        /// <summary>
        /// These are static fields without readonly, so assigning one changes the value seen by
        /// every later user in the process.
        /// </summary>
        public static UnitsNet.Torque BendingStep = UnitsNet.Torque.FromMeganewtonMeters(0.2);
        public static double AngleAccuracyRadians = 0.001;

        public static Pressure TolStress = Pressure.FromMegapascals(0.05);
        public static UnitsNet.Torque BendingMax = UnitsNet.Torque.FromMeganewtonMeters(10);
        public static int MaxIterations = 100; // for every cycle increment "Hypothetical Axis Falls" 
        public static int HalfOfNumberOfValuesDiscreteReinforcementDistribution = 20; // = NumberOfValuesDiscreteReinforcementDistribution / 2 - is used in the cycle for discretization
        public static int HalfOfNumberOfValuesContinuousReinforcementDistribution = 10; // is used in the cycle for discretization
        public static UnitsNet.Pressure TolBending = UnitsNet.Pressure.FromPascals(1);
    }
    public class ReinforcementFlexuralStatus
    {
        public UnitsNet.Length DistanceToNeutralAxis { get; set; }
        public EnumStressStatus TensionalStatus { get; set; }
        public ScageBusinessLibrary.CircularCage.IPositionedBarType PositionedBarType { get; set; }
    }
}
