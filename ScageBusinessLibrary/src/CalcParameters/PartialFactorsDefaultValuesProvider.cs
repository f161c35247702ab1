/*
 * Holds default partial factor sets keyed by SLS or ULS situation values. The static constructor
 * builds one shared dictionary that GetPairFor reads, while GetNewDefaultValuesDictionnary returns
 * a fresh dictionary on each call that a caller can change without affecting the shared one.
 */
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ScageBusinessLibrary.CalcParameters
{
    /// <summary>
    /// Classe utilitaire statique pour définir les valeurs READONLY par défaut des jeux de coefficients partieb.
    /// </summary>
    [Serializable]
    public static class PartialFactorsDefaultValuesProvider
    {
        /// <summary>
        /// Keys are boxed enums, which compare by enum type and value, so members of
        /// EnumSlsSituation and EnumUlsSituation never collide even with equal numbers.
        /// </summary>
        public static readonly IDictionary<Enum, IPartialFactorSet> _partialFactors;
        static PartialFactorsDefaultValuesProvider()
        {
            _partialFactors = GetNewDefaultValuesDictionnary();
        }
        public static Dictionary<Enum, IPartialFactorSet> GetNewDefaultValuesDictionnary()
        {
            // Arguments are in the order gammaC, gammaS, alphaE, so SLS sets carry alphaE 15 and
            // ULS sets alphaE 0.
            return new Dictionary<Enum, IPartialFactorSet>
            {
                {EnumSlsSituation.Frequent, new PartialFactorSet(1,1,15) },
                {EnumSlsSituation.Permanent, new PartialFactorSet(1,1,15) },
                {EnumUlsSituation.Transient, new PartialFactorSet(1.50,1.15,0) },
                {EnumUlsSituation.Accidental, new PartialFactorSet(1.20,1.0,0) }
            };
        }
        public static IPartialFactorSet GetPairFor(Enum identifier)
        {
            // Any situation outside the four keys throws, with the enum name as the message.
            if (!_partialFactors.Keys.Contains(identifier))
            {
                throw new KeyNotFoundException(identifier.ToString());
            }
            // Returns the shared instance, whose setters would change the default seen by all
            // later callers.
            return _partialFactors[identifier];
        }
    }
}
