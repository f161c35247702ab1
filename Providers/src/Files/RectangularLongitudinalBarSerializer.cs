/*
 * Writes and reads one longitudinal bar of a rectangular section: its top and bottom levels in
 * meters, its bar type by name and its position code, all as attributes of an element the caller
 * has open.
 */
using ScageBusinessLibrary.CircularCage;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using CommonServiceLocator;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Shared;

namespace Providers.Files
{
    public class RectangularLongitudinalBarSerializer : ISerializerProxy<IRectangularLongitudinalBar>, IXmlSerializable
    {
        public IRectangularLongitudinalBar Value { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Ztop", Value.Ztop.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Zbottom", Value.Zbottom.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("BarType", Value.BarType.Name);
            writer.WriteAttributeString("PositionCode", Value.PositionCode);
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement item)
        {
            // The levels keep their current values when absent. The position code and bar type
            // instead fall back to the fixed defaults L and HA16, not to what Value holds.
            Value.PositionCode = item.StringAttributeValue("PositionCode", "L");
            Value.Ztop = UnitsNet.Length.FromMeters(item.DoubleAttributeValue("Ztop", Value.Ztop.Meters));
            Value.Zbottom = UnitsNet.Length.FromMeters(item.DoubleAttributeValue("Zbottom", Value.Zbottom.Meters));
            Value.BarType = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName(item.StringAttributeValue("BarType", "HA16"));
        }

    }
}
