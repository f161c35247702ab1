/*
 * Stores a bar group position's left position and distance from side as meter values. They are
 * written as attributes of the element the caller opened and read back from attributes of the
 * element passed in, with the current values as fallbacks. XmlReader-based reading is refused; the
 * rectangular cage serializer drives restoring.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Wall;
using ScageBusinessLibrary.Module2;
using System.Globalization;
using UnitsNet;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Cases;

namespace Providers.Files;

public class ScageBarGroupPositionSerializer : ISerializerProxy<IBarGroupPosition>, IXmlSerializable
{
    public IBarGroupPosition Value { get; set; }

    public XmlSchema GetSchema() => null;

    public void ReadXml(XmlReader reader) => throw new NotSupportedException();

    public void WriteXml(XmlWriter writer)
    {
        // Invariant culture keeps the decimal point independent of the machine's locale, so 1.25 m
        // is always written as 1.25.
        writer.WriteAttributeString("LeftPosition", this.Value.LeftPosition.Meters.ToString(CultureInfo.InvariantCulture));
        writer.WriteAttributeString("DistanceFromSide", this.Value.DistanceFromSide.Meters.ToString(CultureInfo.InvariantCulture));
    }

    public void ContinueDeserialization(System.Xml.Linq.XElement fromItem)
    {
        this.Value.LeftPosition = Length.FromMeters(fromItem.DoubleAttributeValue("LeftPosition", this.Value.LeftPosition.Meters));
        this.Value.DistanceFromSide = Length.FromMeters(fromItem.DoubleAttributeValue("DistanceFromSide", this.Value.DistanceFromSide.Meters));
    }
}
