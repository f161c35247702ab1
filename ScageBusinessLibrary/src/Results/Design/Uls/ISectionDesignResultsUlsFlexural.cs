/*
 * Declares the flexural ULS result record for one section: the loads used, bending status and
 * pivot, dimensionless ratios, strains, stresses and steel areas. Values have setters so a
 * calculation can fill them step by step. Each Show flag has only a getter, so the implementing
 * class derives it from its own state and callers cannot force it.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Design.Uls
{
    public interface ISectionDesignResultsUlsFlexural
    {
        ILoadsSection LoadsSection { get; set; }
        EnumCompoundBendingStatus CompoundBendingStatus { get; set; }
        double AlphaAB { get; set; }
        bool ShowAlphaAB { get; }
        double AlphaLu { get; set; }
        double AlphaU { get; set; }
        bool ShowAlphaU { get; }
        /// <summary>
        /// AlphaUd is a Length while AlphaU is a plain double, so one cannot be assigned to the
        /// other without a unit.
        /// </summary>
        Length AlphaUd { get; set; }
        double AlphaUls { get; set; }
        double AlphaR { get; set; }
        bool ShowAlphaR { get; }
        bool As2Needed { get; set; }
        Area As1Uls { get; set; }
        Area As2Uls { get; set; }
        Area AsBottom { get; set; }
        Area AsTop { get; set; }
        bool CalculationValide { get; set; }
        Length CompressedConcreteHeightReal { get; set; }
        Length CompressedConcreteHeightRectangular { get; set; }
        double EpsilonConcreteMax { get; set; }
        double EpsilonConcreteMin { get; set; }
        bool ShowEpsilonC { get; }
        double EpsilonS1 { get; set; }
        bool ShowEpsilonS1 { get; }
        double EpsilonS2u { get; set; }
        bool ShowEpsilonS2 { get; }
        double EpsilonTop { get; set; }
        double EpsilonBottom { get; set; }
        double MuAB { get; set; }
        bool ShowMuAB { get; }
        Torque Mab { get; set; }
        double MuCu { get; set; }
        double MuCuFirstValue { get; set; }
        bool ShowMuCu { get; }
        Torque MR { get; set; }
        double MuLs { get; set; }
        double MuR { get; set; }
        bool ShowMuR { get; }
        EnumPivot Pivot { get; set; }
        bool ShowPivot { get; }
        Pressure SigmaAs1 { get; set; }
        Pressure SigmaAs1e { get; set; }
        bool ShowSigmaS1 { get; }
        Pressure SigmaAs2 { get; set; }
        Pressure SigmaAs2u { get; set; }
        bool ShowSigmaS2 { get; }
        Length Zc { get; set; }
        bool ShowZc { get; }

        #region Copy
        /// <summary>
        /// Copy returns the interface type, so callers can duplicate a result without knowing its
        /// class; whether nested objects such as LoadsSection are shared is left to the
        /// implementation.
        /// </summary>
        ISectionDesignResultsUlsFlexural Copy();
        #endregion
    }
}
