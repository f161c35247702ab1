/*
 * Declares the ULS shear result record for one section: unit-typed forces, areas, stress and
 * angle, next to plain double coefficients and flags set during the check.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Results.Design.Uls.Shear
{
    public interface ISectionDesignResultsUlsShear
    {
        Angle Alpha { get; set; }
        double AlphaCw { get; set; }
        Area Asl { get; set; }
        Area Astrans { get; set; }
        /// <summary>
        /// AstransMin and AsTransPerMeter have only getters, so implementations compute them
        /// instead of receiving them.
        /// </summary>
        Area AstransMin { get; }
        Area AsTransPerMeter { get; }
        double CRdc { get; set; }
        double K { get; set; }
        double K1 { get; set; }
        double Rho1 { get; set; }
        Pressure SigmaCp { get; set; }
        bool SteelTransNeeded { get; set; }
        double V1 { get; set; }
        Force Ved { get; set; }
        bool VedGreatherThanVRdc { get; set; }
        double Vmin { get; set; }
        Force VRdc { get; set; }
        Force VRdc1 { get; set; }
        Force VRdc2 { get; set; }
        Force VRdMax { get; set; }
        Force VRds { get; set; }

        #region Copy
        ISectionDesignResultsUlsShear Copy();
        #endregion
    }
}
