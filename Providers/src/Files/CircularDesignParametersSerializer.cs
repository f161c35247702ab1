/*
 * Writes one circular design line to XML and reads it back into an existing Value. WriteXml puts
 * the scalar settings in attributes, in invariant culture and in MPa or metres. It then writes a
 * Loads element with CircularLoadsSection children and, when present, LongitudinalBar and
 * TransversalZone elements, each produced by the item's own serializer proxy. Reading goes through
 * ContinueDeserialization, not ReadXml. Each attribute lookup gets the current value as its
 * fallback, loads are rebuilt from service-located instances, and the bar and zone are filled in
 * place.
 */
using CommonServiceLocator;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Wall;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Providers.Files
{
    /// <summary>
    /// One circular design line: situations, limits, its loads, and the longitudinal bar and
    /// transversal zone it is checked with. CircularSectionGeometry must be set before reading.
    /// </summary>
    public class CircularDesignParametersSerializer : ISerializerProxy<ICircularDesignParameters>, IXmlSerializable
    {
        public ICircularDesignParameters Value { get; set; }

        /// <summary>
        /// Must be set before ContinueDeserialization, which hands it to the bar's proxy so the
        /// positioned bars are built on it.
        /// </summary>
        public ICircularSectionGeometry CircularSectionGeometry { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Number", Value.Number.ToString(CultureInfo.InvariantCulture));
            // A null name is written as an empty attribute.
            writer.WriteAttributeString("Name", Value.Name ?? "");
            writer.WriteAttributeString("UlsSituation", Value.UlsSituation.ToString());
            writer.WriteAttributeString("SlsSituation", Value.SlsSituation.ToString());
            // Stored in MPa and metres, and read back with the same units below.
            writer.WriteAttributeString("SlsSigma", Value.SlsSigma.Megapascals.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("PhiEq", Value.PhiEq.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MinimalDistanceWithWall", Value.MinimalDistanceWithWall.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("WkMax", Value.WkMax.Meters.ToString(CultureInfo.InvariantCulture));

            writer.WriteStartElement("Loads");
            foreach (ICircularLoadsSection load in Value.Loads)
            {
                writer.WriteStartElement("CircularLoadsSection");
                load.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            if (Value.LongitudinalBar != null)
            {
                writer.WriteStartElement("LongitudinalBar");
                Value.LongitudinalBar.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }

            if (Value.TransversalZone != null)
            {
                writer.WriteStartElement("TransversalZone");
                Value.TransversalZone.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        public void ReadXml(XmlReader reader)
        {
            // Reading through IXmlSerializable throws; ContinueDeserialization on an XElement is
            // the only reading path.
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            // Each value is read with the current one as fallback for a missing attribute.
            Value.Number = fromItem.IntAttributeValue("Number", Value.Number);
            Value.Name = fromItem.StringAttributeValue("Name", Value.Name);
            Value.UlsSituation = fromItem.EnumAttributeValue("UlsSituation", Value.UlsSituation);
            Value.SlsSituation = fromItem.EnumAttributeValue("SlsSituation", Value.SlsSituation);
            Value.SlsSigma = UnitsNet.Pressure.FromMegapascals(fromItem.DoubleAttributeValue("SlsSigma", Value.SlsSigma.Megapascals));
            Value.PhiEq = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("PhiEq", Value.PhiEq.Meters));
            Value.MinimalDistanceWithWall = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("MinimalDistanceWithWall", Value.MinimalDistanceWithWall.Meters));
            Value.WkMax = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("WkMax", Value.WkMax.Meters));

            XElement loads = fromItem.XPathSelectElement("Loads");
            if (loads != null)
            {
                // Loads are cleared only when a Loads element exists. Without it, the existing
                // loads stay.
                Value.Loads.Clear();
                foreach (XElement loadElement in loads.Elements("CircularLoadsSection"))
                {
                    // Each load is a fresh service-located instance, filled by its own proxy from
                    // its element.
                    ICircularLoadsSection load = ServiceLocator.Current.GetInstance<ICircularLoadsSection>();
                    load.GetSerializerProxy().ContinueDeserialization(loadElement);
                    Value.Loads.Add(load);
                }
            }

            XElement bar = fromItem.XPathSelectElement("LongitudinalBar");
            // The bar is read only when both the XML and Value have one. A bar element is not read
            // into a Value without a bar.
            if (bar != null && Value.LongitudinalBar != null)
            {
                // The cast to the concrete serializer gives access to its geometry property. A
                // proxy of another type makes it throw.
                CircularLongitudinalBarSerializer proxy = (CircularLongitudinalBarSerializer)Value.LongitudinalBar.GetSerializerProxy();
                proxy.CircularSectionGeometry = CircularSectionGeometry;
                proxy.ContinueDeserialization(bar);
            }

            XElement zone = fromItem.XPathSelectElement("TransversalZone");
            if (zone != null && Value.TransversalZone != null)
            {
                // The zone is filled in place and, like the bar, only when Value already has one.
                Value.TransversalZone.GetSerializerProxy().ContinueDeserialization(zone);
            }
        }
    }
}
