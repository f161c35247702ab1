/*
 * Saves and restores one rectangular cage element. Its number and its top and bottom levels are
 * stored as attributes, followed by its transversal zones and longitudinal bars as lists of child
 * elements written by their own proxies. Restoring builds each zone and bar with the cage element
 * as owner, fills it from its element, and only then adds it, so the add methods receive complete
 * items. Lengths are meter values with invariant culture.
 */
using ScageBusinessLibrary.Shared;
using System;
using System.Xml;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.SharedCage;
using System.Xml.XPath;
using System.Globalization;
using UnitsNet;
using UnitsNet.Units;
using CommonServiceLocator;

namespace Providers.Files;

public class ScageRectangularCageElementSerializer : ISerializerProxy<IRectangularCageElement>, System.Xml.Serialization.IXmlSerializable
{
    public IRectangularCageElement Value { get; set; }

    public System.Xml.Schema.XmlSchema GetSchema() => null;

    public void ReadXml(XmlReader reader) => throw new NotSupportedException();

    public void WriteXml(XmlWriter writer)
    {
        writer.WriteAttributeString("Number", this.Value.Number.ToString(CultureInfo.InvariantCulture));
        writer.WriteAttributeString("Ztop", this.Value.Ztop.Meters.ToString(CultureInfo.InvariantCulture));
        writer.WriteAttributeString("Zbottom", this.Value.Zbottom.Meters.ToString(CultureInfo.InvariantCulture));

        writer.WriteStartElement("TransversalZoneItems");
        foreach (IRectangularTransversalZone transvZone in this.Value.GetTransversalZoneItems())
        {
            writer.WriteStartElement("TransversalZone");
            transvZone.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        writer.WriteStartElement("LongitudinalBarItems");
        foreach (IRectangularLongitudinalBar longitBar in this.Value.GetLongitudinalBarItems())
        {
            writer.WriteStartElement("LongitudinalBar");
            longitBar.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }

    public void ContinueDeserialization(System.Xml.Linq.XElement fromItem)
    {
        // Attributes are read from the element passed in, with the current values as fallbacks,
        // before any child list is restored.
        this.Value.Number = fromItem.IntAttributeValue("Number", this.Value.Number);
        this.Value.Ztop = Length.FromMeters(fromItem.DoubleAttributeValue("Ztop", this.Value.Ztop.Meters));
        this.Value.Zbottom = Length.FromMeters(fromItem.DoubleAttributeValue("Zbottom", this.Value.Zbottom.Meters));

        var transvZonesItems = fromItem.XPathSelectElement("TransversalZoneItems");
        if (transvZonesItems != null)
        {
            // Zones are appended in document order to whatever the cage element already contains.
            foreach (var transvZoneElt in transvZonesItems.Elements("TransversalZone"))
            {
                IRectangularTransversalZone transvZone = new RectangularTransversalZone(this.Value);
                transvZone.GetSerializerProxy().ContinueDeserialization(transvZoneElt);
                this.Value.AddTransversalZone(transvZone);
            }
        }

        var longitudinalBarsItems = fromItem.XPathSelectElement("LongitudinalBarItems");
        if (longitudinalBarsItems != null)
        {
            foreach (var longitudinalBarElt in longitudinalBarsItems.Elements("LongitudinalBar"))
            {
                // The constructor needs a bar type before the bar's element is read, so one is
                // fetched from the provider by an empty name; the bar's proxy then reads its
                // element.
                IRectangularLongitudinalBar longitBar = new RectangularLongitudinalBar(this.Value, ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName(""));
                longitBar.GetSerializerProxy().ContinueDeserialization(longitudinalBarElt);
                this.Value.AddLongitudinalBar(longitBar, false);
            }
        }
    }
}
