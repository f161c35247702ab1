/*
 * Restores partial factor sets for the two SLS and two ULS situations it knows about, reading them
 * from a PartialFactors element. For each situation that has a child element named after its enum
 * value, it overwrites GammaC, GammaS and AlphaE on the matching existing set. Any missing
 * attribute is taken from a freshly built table of defaults, not from the set's current value.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Wall;

namespace Providers.Files
{
    internal static class XmlHelpers
    {
        /// <summary>
        /// This is shared static state, refilled on each ReadPartialFactors call and read by
        /// ReadPartialFactorsPair. ReadPartialFactorsPair therefore depends on ReadPartialFactors
        /// having set it first.
        /// </summary>
        private static Dictionary<System.Enum, IPartialFactorSet> _factorsDefaultValues;

        internal static void ReadPartialFactors(IDictionary<System.Enum, IPartialFactorSet> partialFactors, XElement fromItem)
        {
            _factorsDefaultValues = PartialFactorsDefaultValuesProvider.GetNewDefaultValuesDictionnary();

            // Only these four situations are read. Elements for any other key are ignored.
            ReadPartialFactorsPair(partialFactors, EnumSlsSituation.Permanent, fromItem);
            ReadPartialFactorsPair(partialFactors, EnumSlsSituation.Frequent, fromItem);
            ReadPartialFactorsPair(partialFactors, EnumUlsSituation.Transient, fromItem);
            ReadPartialFactorsPair(partialFactors, EnumUlsSituation.Accidental, fromItem);
        }

        private static void ReadPartialFactorsPair(
            IDictionary<System.Enum, IPartialFactorSet> partialFactors,
            System.Enum forEnum,
            XElement fromItem)
        {
            var pfElt = fromItem.XPathSelectElement(forEnum.ToString());

            if (pfElt == null)
            {
                return;
            }

            // A situation that is present in the file but missing from the target dictionary
            // throws rather than being added.
            if (!partialFactors.Keys.Contains(forEnum))
            {
                throw new System.Collections.Generic.KeyNotFoundException(forEnum.ToString());
            }

            // Defaults apply per attribute. For example, an element that has only GammaC gets the
            // default GammaS and AlphaE for that situation, even if the set held other values
            // before.
            partialFactors[forEnum].GammaC = pfElt.DoubleAttributeValue("GammaC", _factorsDefaultValues[forEnum].GammaC);
            partialFactors[forEnum].GammaS = pfElt.DoubleAttributeValue("GammaS", _factorsDefaultValues[forEnum].GammaS);
            partialFactors[forEnum].AlphaE = pfElt.DoubleAttributeValue("AlphaE", _factorsDefaultValues[forEnum].AlphaE);
        }
    }
}
