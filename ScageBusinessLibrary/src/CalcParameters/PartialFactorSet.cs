/*
 * Holds the three partial factors of a design, gammaC, gammaS and alphaE, and compares sets by
 * their values.
 */
using System;

namespace ScageBusinessLibrary.CalcParameters
{
    /// <summary>
    /// Classe de gestion des coefficients partiels dans le calcul de dimensionnement
    /// </summary>
    [Serializable]
    public class PartialFactorSet : IPartialFactorSet
    {
        /// <summary>
        /// An omitted factor stays NaN, and NaN never equals NaN, so a set with any omitted factor
        /// is never Equals to another set, not even to itself.
        /// </summary>
        public PartialFactorSet(double gammaC = double.NaN, double gammaS = double.NaN, double alphaE = double.NaN)
        {
            GammaC = gammaC;
            GammaS = gammaS;
            AlphaE = alphaE;
        }

        public double GammaC { get; set; }
        public double GammaS { get; set; }
        public double AlphaE { get; set; }

        public override bool Equals(object obj)
        {
            if (null == obj)
            {
                return false;
            }
            else
            {
                IPartialFactorSet comparedObject = (IPartialFactorSet)obj;
                // Factors are compared exactly with ==, so 1.15 and a computed 1.1500000001 count
                // as different.
                return (GammaC == comparedObject.GammaC && GammaS == comparedObject.GammaS
                    && AlphaE == comparedObject.AlphaE);
            }
        }
    }
}
