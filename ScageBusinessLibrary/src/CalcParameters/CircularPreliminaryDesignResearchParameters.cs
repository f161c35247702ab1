/*
 * Holds the inputs for a preliminary design search over circular sections: candidate diameters,
 * bounds on longitudinal and transversal steel ratios with a type for each bound, and the steel's
 * edge position and allowed serviceability stress. An interface declares them and a class
 * implements them as plain settable properties.
 */
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.CalcParameters
{
    /// <summary>
    /// Gives each ratio bound one of two types, NFP94262 or Personalized.
    /// </summary>
    public enum EnumSteelRatioType
    {
        NFP94262,
        Personalized
    }
    public interface ICircularPreliminaryDesignResearchParameters
    {
        /// <summary>
        /// Length and Pressure are UnitsNet quantities, so each value carries its own unit.
        /// </summary>
        List<Length> DiameterItems { get; set; }
        EnumSteelRatioType MaximumLongitudinalSteelRatioType { get; set; }
        EnumSteelRatioType MinimumLongitudinalSteelRatioType { get; set; }
        double LongitudinalRatioSteelMax { get; set; }
        double LongitudinalRatioSteelMin { get; set; }
        EnumSteelRatioType MinimumTransversalSteelRatioType { get; set; }
        double TransversalRatioMin { get; set; }
        double RatioSteelNumberOfValues { get; set; }
        Length SteelPositionFromEdge { get; set; }
        Pressure SteelSlsAllowedStress { get; set; }
    }
    public class CircularPreliminaryDesignResearchParameters : ICircularPreliminaryDesignResearchParameters
    {
        public Length SteelPositionFromEdge { get; set; }
        public Pressure SteelSlsAllowedStress { get; set; }
        /// <summary>
        /// This list has no initializer, so it stays null until a caller assigns one.
        /// </summary>
        public List<Length> DiameterItems { get; set; }
        public EnumSteelRatioType MaximumLongitudinalSteelRatioType { get; set; }
        public EnumSteelRatioType MinimumLongitudinalSteelRatioType { get; set; }
        public double LongitudinalRatioSteelMax { get; set; }
        public double LongitudinalRatioSteelMin { get; set; }
        public double RatioSteelNumberOfValues { get; set; }
        public EnumSteelRatioType MinimumTransversalSteelRatioType { get; set; }
        public double TransversalRatioMin { get; set; }
    }
}
