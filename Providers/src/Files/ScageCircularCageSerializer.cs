/*
 * Writes a circular cage as three children of the caller's element: CageProperties,
 * CageElementItems with one CageElement per element, and PersonnalizedLevels with each level in
 * metres. ContinueDeserialization reads them back from the "CircularCage" child of the element it
 * is given. It builds each cage element against this cage and hands it the section geometry, which
 * must be set on this proxy first. Elements and levels that are read are added to those the cage
 * already holds.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using UnitsNet;

namespace Providers.Files;

/// <summary>
/// The circular cage: its properties, elements and personalised levels, read from the
/// "CircularCage" child of the project. CircularSectionGeometry must be set before reading so the
/// bars can use it.
/// </summary>
public class ScageCircularCageSerializer : ISerializerProxy<ICircularCage>, System.Xml.Serialization.IXmlSerializable
{
    public ICircularCage Value { get; set; }

    public ICircularSectionGeometry CircularSectionGeometry { get; set; }

    public System.Xml.Schema.XmlSchema GetSchema() => null;

    public void WriteXml(XmlWriter writer)
    {
        writer.WriteStartElement("CageProperties");
        this.Value.CageProperties.GetSerializerProxy().WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteStartElement("CageElementItems");
        foreach (ICircularCageElement cageElmt in this.Value.CageElementItems)
        {
            writer.WriteStartElement("CageElement");
            cageElmt.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        writer.WriteStartElement("PersonnalizedLevels");
        foreach (Length level in this.Value.PersonnalizedLevels)
        {
            writer.WriteStartElement("PersonnalizedLevel");
            writer.WriteAttributeString("Level", level.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }

    public void ReadXml(XmlReader reader) => throw new NotSupportedException();

    public void ContinueDeserialization(System.Xml.Linq.XElement fromItem)
    {
        var cageElement = fromItem.XPathSelectElement("CircularCage");
        if (cageElement == null)
        {
            return;
        }

        // The properties proxy receives the CircularCage element itself, not its CageProperties
        // child.
        this.Value.CageProperties.GetSerializerProxy().ContinueDeserialization(cageElement);

        var cageElements = cageElement.XPathSelectElement("CageElementItems");
        if (cageElements != null)
        {
            foreach (var cageElementElt in cageElements.Elements("CageElement"))
            {
                // Each element is created with this cage as owner. Its proxy is cast to
                // ScageCircularCageElementSerializer, so any other proxy type throws
                // InvalidCastException. The geometry is set before ContinueDeserialization so that
                // it is available while the element reads, and the element is added only once
                // fully read.
                ICircularCageElement cageElmt = new CircularCageElement(this.Value);
                ScageCircularCageElementSerializer proxy = (ScageCircularCageElementSerializer)cageElmt.GetSerializerProxy();
                proxy.CircularSectionGeometry = CircularSectionGeometry;
                proxy.ContinueDeserialization(cageElementElt);
                this.Value.AddCageElement(cageElmt);
            }
        }

        var personnalizedLevels = cageElement.XPathSelectElement("PersonnalizedLevels");
        if (personnalizedLevels != null)
        {
            foreach (var level in personnalizedLevels.Elements("PersonnalizedLevel"))
            {
                // A PersonnalizedLevel without a Level attribute is read as 0 m.
                this.Value.PersonnalizedLevels.Add(Length.FromMeters(level.DoubleAttributeValue("Level", 0)));
            }
        }
    }
}
