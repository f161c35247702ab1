/*
 * Stores a ring's bar type by name in a BarType attribute. When restoring, it looks the name up
 * through the bar type provider from the service locator, passing the literal HA16 as the fallback
 * name. The attribute is read from the element passed in, not from a child.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Wall;
using ScageBusinessLibrary.CircularCage;
using CommonServiceLocator;
using ScageBusinessLibrary.Shared;

namespace Providers.Files;

public class RingSerializer : ISerializerProxy<IRing>, IXmlSerializable
{
    public IRing Value { get; set; }

    public XmlSchema GetSchema() => null;

    public void WriteXml(XmlWriter writer)
    {
        writer.WriteAttributeString("BarType", this.Value.BarType.Name);
    }

    public void ReadXml(XmlReader reader)
    {
        throw new NotSupportedException();
    }

    public void ContinueDeserialization(System.Xml.Linq.XElement fromItem)
    {
        this.Value.BarType = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName(fromItem.StringAttributeValue("BarType", "HA16"));
    }
}
