using SydeNo.ModelUtils;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Shared;
using System;
using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    /// <summary>
    /// Describes a steel design for ULS or SLS cases
    /// </summary>
    [Serializable]
    public class SteelDesign : ISteelDesign
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="steel"></param>
        /// <param name="gammaS">The security factor gamma Steel for the Ultimate limit state (ULS) or the security factor gamma Steel for Service limit state (SLS).</param>
        /// <param name="alphaE">The alphaE value</param>
        public SteelDesign(ISteel steel, double gammaS, double alphaE)
        {
            Steel = steel;
            GammaS = gammaS;
            AlphaE = alphaE;
        }

        // Privates properties
        // *******************

        /// <summary>
        /// The steel object parameters
        /// </summary>
        private  ISteel Steel { get;  }

        // Publics properties
        // ******************

        /// <summary>
        /// The steel effort allowable in traction
        /// </summary>
        public Pressure Fyk { get { return Steel.Fyk; } }


        /// <summary>
        /// The steel Youngs modulus
        /// </summary>
        public Pressure Es { get { return Steel.Es; } }


        /// <summary>
        /// The security factor gamma Steel for the Ultimate limit state (ULS) or the security factor gamma Steel for Service limit state (SLS).
        /// </summary>
        public double GammaS { get; }


        /// <summary>
        /// The steel effort allowable
        /// </summary>
        public Pressure Fyd => (Fyk / GammaS);


        /// <summary>
        /// The rupture or elastic deformation onset
        /// </summary>
        public double EpsilonE => (Fyd / Es);


        /// <summary>
        /// The Ductility
        /// </summary>
        public double EpsilonUk { get { return Steel.EpsilonUk; } }

        /// <summary>
        /// The ultimate strain
        /// </summary>
        public double EpsilonUd => (Steel.EpsilonUdEpsilonUk * EpsilonUk);

        /// <summary>
        /// The breaking strain or elastic limit
        /// </summary>
        public double EpsilonUs { get { return Fyd / Es; } }


        /// <summary>
        /// The alphaE value
        /// </summary>
        public double AlphaE { get; }


        /// <summary>
        /// The default value for AlphaE parameter
        /// </summary>
        public static readonly double AlphaEDefaultValue = 15;


        /// <summary>
        /// The steel branch type
        /// Horizontal or inclined branch
        /// </summary>
        public EnumSteelBranch Branch => Steel.Branch;

        /// <summary>
        /// The ductility class : A, B or C
        /// </summary>
        public EnumSteelClass Class => Steel.Class;


        // Methods
        // *******
        /// <summary>
        /// Returns the stress for a given strain
        /// </summary>
        /// <param name="epsilon">Strain</param>
        /// <returns></returns>
        public Pressure Sigma(double epsilon)
        {
            // Up to the elastic limit εe = Fyd/Es the stress is linear. With Fyk = 500 MPa and γs
            // = 1.15, Fyd ≈ 434.8 MPa and εe ≈ 0.00217.
            if (epsilon < 0)
                return -Sigma(-epsilon);
            if (EpsilonUs < epsilon)
            {
                // A horizontal branch caps the stress at Fyd for any strain above the elastic
                // limit, however large.
                if (Branch == EnumSteelBranch.Horizontal)
                    return Fyd;
                // The k factors are 1.05 for class A, 1.08 for class B and 1.15 otherwise,
                // matching the class fallback in EpsilonUk.
                switch (Class)
                {
                    case EnumSteelClass.A:
                        return GetSigmaFromInclinedBranch(Fyd, Es, 1.05, EpsilonUk, epsilon);
                    case EnumSteelClass.B:
                        return GetSigmaFromInclinedBranch(Fyd, Es, 1.08, EpsilonUk, epsilon);
                    default:
                        return GetSigmaFromInclinedBranch(Fyd, Es, 1.15, EpsilonUk, epsilon);
                }
            }
            else
                return (Pressure)(Es * epsilon);
        }

        /// <summary>
        /// Calculate sigma with given parameters
        /// </summary>
        /// <param name="fyd">Fyd</param>
        /// <param name="es">Es</param>
        /// <param name="k">k parameter</param>
        /// <param name="epsilonUk">Epsilon uk</param>
        /// <param name="epsilonS">Epsilon sls/uls/ssu</param>
        /// <returns></returns>
        private Pressure GetSigmaFromInclinedBranch(Pressure fyd, Pressure es, double k, double epsilonUk, double epsilonS)
        {
            // This is the line through (εe, Fyd) and (εuk, k·Fyd); at εS = εe it returns Fyd. The
            // strain is not capped at εud, so larger strains keep extrapolating the line.
            Pressure sigma_rd = (1 - ((k - 1) * fyd / (es * epsilonUk - fyd))) * fyd;
            // The slope is (k−1)·Fyd/(εuk−εe). For class B with Fyd ≈ 434.8 MPa this is about
            // 34.76/0.04783 ≈ 727 MPa per unit strain. The line returns Fyd at εe and k·Fyd at
            // εuk.
            Pressure sigma_p = ((k - 1) * fyd / (epsilonUk - fyd / es) * epsilonS);
            return sigma_rd + sigma_p;
        }

    }
}
