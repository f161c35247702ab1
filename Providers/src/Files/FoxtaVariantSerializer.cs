/*
 * Writes and reads a variant's name, serial number and load case number as attributes of a single
 * element. When a pile is present, its name and position are stored on the same element. Pile
 * attributes are optional in both directions: they are written only when GroupiePile exists and
 * read only into a pile that Value already holds. Loading never creates a pile.
 */
using ScageBusinessLibrary.Phasage;
using System;
using System.Globalization;
using System.Xml.Linq;
using UnitsNet;
using UnitsNet.Units;

namespace Providers.Files
{
    public class FoxtaVariantSerializer : ISerializerProxy<IFoxtaVariant>
    {
        public IFoxtaVariant Value { get; set; }

        public System.Xml.Schema.XmlSchema? GetSchema()
        {
            return null;
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("Name", Value.Name);
            // Numbers use the invariant culture, so a coordinate of 0.5 m is stored as "0.5" on
            // any machine, never "0,5", and parses back the same way.
            writer.WriteAttributeString("Serial", Value.Serial.ToString(CultureInfo.InvariantCulture));

            if (Value.GroupiePile != null)
            {
                writer.WriteAttributeString("GroupiePileName", Value.GroupiePile.Name);
                // Pile coordinates are written as meters and rebuilt with Length.FromMeters on
                // load.
                writer.WriteAttributeString("GroupiePileX", Value.GroupiePile.X.Meters.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("GroupiePileY", Value.GroupiePile.Y.Meters.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("GroupiePileZ", Value.GroupiePile.Z.Meters.ToString(CultureInfo.InvariantCulture));
            }

            // The property GroupieLoadCase is stored under the attribute name GroupieLoadNumber,
            // and both directions must keep that name.
            writer.WriteAttributeString("GroupieLoadNumber", Value.GroupieLoadCase.ToString(CultureInfo.InvariantCulture));

        }
        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new NotSupportedException();
        }
        public void ContinueDeserialization(XElement fromItem)
        {
            Value.Name = fromItem.StringAttributeValue("Name", Value.Name);
            Value.Serial = fromItem.IntAttributeValue("Serial", Value.Serial);

            // If Value has no pile, any GroupiePile attributes in the file are ignored.
            if (Value.GroupiePile != null)
            {
                Value.GroupiePile.Name = fromItem.StringAttributeValue("GroupiePileName", Value.GroupiePile.Name);
                Value.GroupiePile.X = Length.FromMeters(fromItem.DoubleAttributeValue("GroupiePileX", Value.GroupiePile.X.Meters));
                Value.GroupiePile.Y = Length.FromMeters(fromItem.DoubleAttributeValue("GroupiePileY", Value.GroupiePile.Y.Meters));
                Value.GroupiePile.Z = Length.FromMeters(fromItem.DoubleAttributeValue("GroupiePileZ", Value.GroupiePile.Z.Meters));
            }

            Value.GroupieLoadCase = fromItem.IntAttributeValue("GroupieLoadNumber", Value.GroupieLoadCase);
        }
    }
}
