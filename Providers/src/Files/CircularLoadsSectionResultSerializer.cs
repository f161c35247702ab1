/*
 * Writes a circular load-section result as up to three child elements: the optional load sections,
 * then the ULS results, then the SLS results. On reading, a new loads object is created only when
 * its element is present. The ULS and SLS objects already held by Value are filled in place and
 * are never replaced.
 */
using CommonServiceLocator;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results.Circular;
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Providers.Files
{
    public class CircularLoadsSectionResultSerializer : ISerializerProxy<ICircularLoadSectionResult>, IXmlSerializable
    {
        public ICircularLoadSectionResult Value { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
          // Loads is optional. When it is null no CircularLoadsSections element is written, and on
          // reading that absence leaves Loads as it was.
          if (Value.Loads!= null)
            {
                writer.WriteStartElement("CircularLoadsSections");
                Value.Loads.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }
            // The ULS and SLS results are written without a null check, so both must be set before
            // WriteXml.
            writer.WriteStartElement("UlsCircularResults");
            Value.UlsCircularResults.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteStartElement("SlsCircularResults");
            Value.SlsCircularResults.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();

        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            // A null element makes the whole read a no-op, including the ULS and SLS parts.
            if (fromItem == null)
                return;
            var csObj = fromItem.XPathSelectElement("CircularLoadsSections");

            if (csObj != null)
            {
                // A fresh instance from the service locator replaces any existing Loads, so
                // nothing from an earlier load set survives before it is filled from csObj.
                Value.Loads = ServiceLocator.Current.GetInstance<ICircularLoadsSection>();
                Value.Loads.GetSerializerProxy().ContinueDeserialization(csObj);
            }
            // The ULS proxy looks up its own "UlsCircularResults" element. The SLS proxy receives
            // null when its element is missing, so it must handle a null element.
            Value.UlsCircularResults.GetSerializerProxy().ContinueDeserialization(fromItem);
            var csObj2 = fromItem.XPathSelectElement("SlsCircularResults");
            Value.SlsCircularResults.GetSerializerProxy().ContinueDeserialization(csObj2);
        }
    }
}
