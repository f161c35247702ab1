/*
 * Writes a circular longitudinal bar as Ztop and Zbottom attributes in metres, a CreationWizard
 * element, and a BarItems list of Bar elements. It reads them back into the existing Value. The
 * wizard is filled in place, while the positioned bars are rebuilt from scratch, each one linked
 * to the section geometry, the parent cage and this bar. CircularSectionGeometry must therefore be
 * set before ContinueDeserialization.
 */
using CommonServiceLocator;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Shared;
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
    /// A circular longitudinal bar: its levels, its creation wizard and each positioned bar.
    /// CircularSectionGeometry must be set before reading so the bars can use it.
    /// </summary>
    public class CircularLongitudinalBarSerializer : ISerializerProxy<ICircularLongitudinalBar>, IXmlSerializable
    {
        public ICircularLongitudinalBar Value { get; set; }

        public ICircularSectionGeometry CircularSectionGeometry { get; set; }

        public XmlSchema GetSchema() => null;

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Ztop", Value.Ztop.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Zbottom", Value.Zbottom.Meters.ToString(CultureInfo.InvariantCulture));

            writer.WriteStartElement("CreationWizard");
            Value.CreationWizard.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement("BarItems");
            foreach (IPositionedBarType bar in Value.BarItems)
            {
                writer.WriteStartElement("Bar");
                bar.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            // Not used; ContinueDeserialization is the reading path.
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            // The current levels are passed as fallbacks for missing attributes.
            Value.Ztop = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("Ztop", Value.Ztop.Meters));
            Value.Zbottom = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("Zbottom", Value.Zbottom.Meters));
            // The wizard is filled in place. A missing CreationWizard element hands null to its
            // proxy.
            Value.CreationWizard.GetSerializerProxy().ContinueDeserialization(fromItem.XPathSelectElement("CreationWizard"));

            XElement barItems = fromItem.XPathSelectElement("BarItems");
            // Without a BarItems element, the existing bars are kept.
            if (barItems != null)
            {
                // The bar type provider is fetched once per read, and only when there are bars to
                // rebuild.
                IBarTypeProvider barTypeProvider = ServiceLocator.Current.GetInstance<IBarTypeProvider>();
                Value.BarItems.Clear();
                foreach (XElement barElement in barItems.Elements("Bar"))
                {
                    // Each new bar gets the geometry, the parent cage and this bar, plus the
                    // provider's bar type for an empty name, before its element is read.
                    IPositionedBarType bar = new PositionedBarType(CircularSectionGeometry, Value.ParentCircularCage, Value, barTypeProvider.GetBarTypeByName(""));
                    // The cast to the concrete serializer exposes its geometry property. A proxy
                    // of another type makes it throw.
                    PositionedBarTypeSerializer proxy = (PositionedBarTypeSerializer)bar.GetSerializerProxy();
                    proxy.CircularSectionGeometry = CircularSectionGeometry;
                    proxy.ContinueDeserialization(barElement);
                    Value.BarItems.Add(bar);
                }
            }
        }
    }
}
