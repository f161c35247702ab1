using UnitsNet;

namespace ScageBusinessLibrary.Shared
{
    /// <summary>
    /// Value access point for this namespace
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The steel mass density
        /// </summary>
        /// <value>
        /// The steel mass density in kilogram per cubic meter
        /// </value>
        public static Density Density => Density.FromKilogramsPerCubicMeter(7850);

        /// <summary>
        /// The tolerance used to compare 2 doubles
        /// </summary>
        public static double ToleranceDouble = 1E-12;
    }       
}
