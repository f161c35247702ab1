using UnitsNet;

namespace ScageBusinessLibrary.Results.Design.Sls.Crack.Interfaces
{
    /// <summary>
    /// Crack width results for one side of a section.
    /// </summary>
    public interface ISlsCrackSideResults
    {
        /// <summary>
        /// Gets or sets the Bw.
        /// </summary>
        /// <value>The Bw.</value>
        Length Bw { get; set; }

        /// <summary>
        /// stockage du diamètre équivalent des armatures
        /// </summary>
        Length EquivalentBarDiameter { get; set; } // soumis à condition doit renvoyer une erreur si diam n'est pas valide

        /// <summary>
        /// Gets the Aceff.
        /// </summary>
        /// <value>The Aceff.</value>
        Area Aceff { get; }

        /// <summary>
        /// Gets the AsTraction.
        /// </summary>
        /// <value>The AsTraction.</value>
        Area AsTraction { get; }
        /// <summary>
        /// Read only, as are the factors below; they are outputs of the crack width calculation.
        /// </summary>
        Length C { get; }
        /// <summary>
        /// Dimensionless strain difference.
        /// </summary>
        double EpsilonSmMinusEpsilonCm { get; }
        /// <summary>
        /// K1 to K4 and Kt are dimensionless factors.
        /// </summary>
        double K1 { get; }
        double K2 { get; }
        double K3 { get; }
        double K4 { get; }
        double Kt { get; }
        /// <summary>
        /// Effective reinforcement ratio, dimensionless.
        /// </summary>
        double RhoPeff { get; }

        /// <summary>
        /// Longueur Srmax selon BAEL
        /// </summary>
        Length SrMax { get; }

        /// <summary>
        /// Ouverture Wk selon BAEL
        /// </summary>
        Length Wk { get; }

        /// <summary>
        /// Steel stress used for this side's crack width.
        /// </summary>
        Pressure SigmaS { get; }

        /// <summary>
        /// Effective tensile strength of concrete used for this side.
        /// </summary>
        Pressure Fcteff { get; }

        /// <summary>
        /// Effective tension height, linked to Aceff.
        /// </summary>
        Length Hceff { get; }
        /// <summary>
        /// Modular ratio of steel to concrete, dimensionless.
        /// </summary>
        double AlphaE { get; }
        /// <summary>
        /// Returns an ISlsCrackSideResults so the copy can be changed apart from the source.
        /// </summary>
        ISlsCrackSideResults Copy();
    }
}
