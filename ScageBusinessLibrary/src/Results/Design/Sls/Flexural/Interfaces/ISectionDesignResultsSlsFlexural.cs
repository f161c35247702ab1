using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace ScageBusinessLibrary.Results.Design.Sls.Flexural.Interfaces
{
    /// <summary>
    /// Service flexural design results for one bending sign.
    /// </summary>
    public interface ISectionDesignResultsSlsFlexural
    {
        /// <summary>
        /// Dimensionless ratios; AlphaSLimite is the bound AlphaS is compared with.
        /// </summary>
        double AlphaE { get; set; }
        double AlphaS { get; set; }
        double AlphaSLimite { get; set; }
        
        /// <summary>
        /// Compression in concrete in the lower part of the section
        /// </summary>
        UnitsNet.Pressure SigmaConcreteMin { get; set; }

        /// <summary>
        /// Compression in concrete in the upper part of the section
        /// </summary>
        UnitsNet.Pressure SigmaConcreteMax { get; set; }

        /// <summary>
        /// Compression de l'acier inférieur
        /// </summary>
        UnitsNet.Pressure SigmaS1 { get; set; }

        /// <summary>
        /// Compression de l'acier de la lit supérieur
        /// </summary>
        UnitsNet.Pressure SigmaSteelTop { get; set; }
        
        /// <summary>
        /// Traction de l'acier supérieur
        /// </summary>
        UnitsNet.Pressure SigmaS2 { get; set; }

        /// <summary>
        /// Top and bottom give steel by position, traction and compression by role; both views
        /// describe the same steel.
        /// </summary>
        UnitsNet.Area AsTop { get; set; }
        UnitsNet.Area AsBottom { get; set; }
        UnitsNet.Area AsTraction { get; set; }
        UnitsNet.Area AsCompression { get; set; }
        /// <summary>
        /// Depth of the compressed zone.
        /// </summary>
        UnitsNet.Length X { get; set; }
        
        /// <summary>
        /// AU resistante sla
        /// </summary>
        UnitsNet.Torque MR { get; set; }
        /// <summary>
        /// Lever arm Zc goes with Mrc.
        /// </summary>
        UnitsNet.Torque Mrc { get; set; }
        UnitsNet.Length Zc { get; set; }
        /// <summary>
        /// Dimensionless reduced moment.
        /// </summary>
        double MuCs { get; set; }
        /// <summary>
        /// When false, AsCompression need not be read.
        /// </summary>
        bool As2Needed { get; set; }
        /// <summary>
        /// Bending status of the section found by the design.
        /// </summary>
        EnumCompoundBendingStatus FlexuralSectionStatus { get; set; }

        #region Clone Methods

        /// <summary>
        /// Copies instance
        /// </summary>
        /// <returns>ISectionDesignResultsSlsFlexural.</returns>
        ISectionDesignResultsSlsFlexural Copy();

        #endregion
    }
}
