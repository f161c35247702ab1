/*
 * Reads and writes three cage length limits as XML attributes, each stored in meters as an
 * invariant-culture number. WriteXml puts the attributes on whatever element the writer already
 * has open. ContinueDeserialization instead looks for them on a child named CageProperties of the
 * element it is given, so the caller must wrap the written attributes in an element of that name.
 */
using ScageBusinessLibrary.CircularCage;
using System;
using System.Globalization;
using System.Xml.Linq;
using System.Xml.XPath;
using UnitsNet;

namespace Providers.Files
{
    internal  class CircularCagePropertiesSerializer : ISerializerProxy<ICircularCageProperties>
    {
        public ICircularCageProperties Value { get; set; }

        public void ContinueDeserialization(XElement fromItem)
        {
            XElement? rootNode = fromItem.XPathSelectElement("CageProperties");
            // Without a CageProperties child nothing is read and Value keeps all three lengths.
            if (rootNode == null)
            {
                return;
            }

            // Each length is read as meters and rebuilt with Length.FromMeters, the same unit
            // WriteXml uses. The property's current value is passed as the default argument.
            Value.MaxLongitudinalBarLength = Length.FromMeters(rootNode.DoubleAttributeValue("MaxLongitudinalBarLength", Value.MaxLongitudinalBarLength.Meters));
            Value.MinimalDistanceBetweenTransversalZoneLevels = Length.FromMeters(rootNode.DoubleAttributeValue("MinimalDistanceBetweenTransversalZoneLevels", Value.MinimalDistanceBetweenTransversalZoneLevels.Meters));
            Value.MinimalDistanceWithWall = Length.FromMeters(rootNode.DoubleAttributeValue("MinimalDistanceWithWall", Value.MinimalDistanceWithWall.Meters));
        }



        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema? GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Loading goes only through ContinueDeserialization on an XElement tree; the XmlReader
        /// path throws.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("MaxLongitudinalBarLength", Value.MaxLongitudinalBarLength.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MinimalDistanceBetweenTransversalZoneLevels", Value.MinimalDistanceBetweenTransversalZoneLevels.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MinimalDistanceWithWall", Value.MinimalDistanceWithWall.Meters.ToString(CultureInfo.InvariantCulture));
        }

        #endregion

    }
}
