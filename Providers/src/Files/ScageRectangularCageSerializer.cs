/*
 * Saves and restores a rectangular cage: its properties, concreting columns, bar group positions,
 * cage elements and customised levels, with each list in its own wrapper element. Writing emits
 * the content of an element the caller has already opened. Restoring looks for a Cage child of the
 * element passed in, which is the element name ProjectSerializer uses for its Cage property.
 * Concreting columns and levels are plain attributes handled here, while properties, positions and
 * elements go through their own proxies. Every restored item is created with the cage as owner and
 * appended, so existing items are kept.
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

namespace Providers.Files;

public class ScageRectangularCageSerializer : ISerializerProxy<IRectangularCage>, System.Xml.Serialization.IXmlSerializable
{
    public IRectangularCage Value { get; set; }

    public System.Xml.Schema.XmlSchema GetSchema() => null;

    public void WriteXml(XmlWriter writer)
    {
        writer.WriteStartElement("CageProperties");
        this.Value.CageProperties.GetSerializerProxy().WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteStartElement("ConcretingColumns");
        foreach (var cc in this.Value.ConcretingColumnItems)
        {
            writer.WriteStartElement("ConcretingColumn");
            // Each column is written inline as X, Y and D attributes in meters, so a 0.6 m
            // diameter is written as D="0.6".
            writer.WriteAttributeString("X", cc.XPosition.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Y", cc.YPosition.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("D", cc.Diameter.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        writer.WriteStartElement("BarGroupPositionItems");
        foreach (IBarGroupPosition position in this.Value.BarGroupPositionItems)
        {
            writer.WriteStartElement("BarGroupPosition");
            position.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        writer.WriteStartElement("CageElementItems");
        foreach (IRectangularCageElement cageElmt in this.Value.CageElementItems)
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
        // Without a Cage child the cage is left untouched.
        var cageElement = fromItem.XPathSelectElement("Cage");
        if (cageElement == null)
        {
            return;
        }
        // CageProperties receives the Cage element and is restored before any list.
        this.Value.CageProperties.GetSerializerProxy().ContinueDeserialization(cageElement);

        var concretingColumns = cageElement.XPathSelectElement("ConcretingColumns");
        if (concretingColumns != null)
        {
            foreach (var cc in concretingColumns.Elements("ConcretingColumn"))
            {
                var concretingColumn = new ConcretingColumn(this.Value);
                // NaN rather than zero is passed as the fallback for a missing coordinate or
                // diameter.
                concretingColumn.XPosition = Length.FromMeters(cc.DoubleAttributeValue("X", double.NaN));
                concretingColumn.YPosition = Length.FromMeters(cc.DoubleAttributeValue("Y", double.NaN));
                concretingColumn.Diameter = Length.FromMeters(cc.DoubleAttributeValue("D", double.NaN));

                // Each column is fully set before AddConcretingColumn receives it.
                this.Value.AddConcretingColumn(concretingColumn);
            }
        }

        var barGroupPositions = cageElement.XPathSelectElement("BarGroupPositionItems");
        if (barGroupPositions != null)
        {
            foreach (var bgPosition in barGroupPositions.Elements("BarGroupPosition"))
            {
                IBarGroupPosition position = new BarGroupPosition(this.Value);
                position.GetSerializerProxy().ContinueDeserialization(bgPosition);
                // Positions are appended straight to the BarGroupPositionItems list, whereas
                // columns and cage elements go through the cage's Add methods.
                this.Value.BarGroupPositionItems.Add(position);
            }
        }

        var cageElements = cageElement.XPathSelectElement("CageElementItems");
        if (cageElements != null)
        {
            foreach (var cageElementElt in cageElements.Elements("CageElement"))
            {
                IRectangularCageElement cageElmt = new RectangularCageElement(this.Value);
                // Each cage element is filled from its own element, including its nested zone and
                // bar lists, before AddCageElement is called.
                cageElmt.GetSerializerProxy().ContinueDeserialization(cageElementElt);
                this.Value.AddCageElement(cageElmt);
            }
        }

        var personnalizedLevels = cageElement.XPathSelectElement("PersonnalizedLevels");
        if (personnalizedLevels != null)
        {
            foreach (var level in personnalizedLevels.Elements("PersonnalizedLevel"))
            {
                // Levels also use NaN as the fallback and are appended in document order.
                Length levelValue = Length.FromMeters(level.DoubleAttributeValue("Level", double.NaN));
                this.Value.PersonnalizedLevels.Add(levelValue);
            }
        }
    }
}
