/*
 * Writes a concrete's class name as the ConcreteClass attribute of whatever element the caller has
 * already opened, and restores it from a ReinforcedConcrete child of the element passed in.
 * Reading through XmlReader is refused, so a parent serializer drives restoring through
 * ContinueDeserialization.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Wall;
using System.Xml.XPath;
using CommonServiceLocator;
using UnitsNet;
using UnitsNet.Units;

namespace Providers.Files;

public class ConcreteSerializer : ISerializerProxy<IConcrete>, IXmlSerializable
{
    public IConcrete Value { get; set; }

    public XmlSchema GetSchema() => null;

    public void WriteXml(XmlWriter writer)
    {
        writer.WriteAttributeString("ConcreteClass", this.Value.ConcreteName);
    }

    public void ReadXml(XmlReader reader)
    {
        throw new NotSupportedException();
    }

    public void ContinueDeserialization(System.Xml.Linq.XElement fromItem)
    {
        XElement item = fromItem.XPathSelectElement("ReinforcedConcrete");
        // Without a ReinforcedConcrete child the concrete keeps its current name.
        if (item == null)
        {
            return;
        }
        this.Value.ConcreteName = item.StringAttributeValue("ConcreteClass", this.Value.ConcreteName);
    }
}
