/*
 * Writes and reads one bar placed on a circular section: its number, its polar angle in degrees
 * under the attribute Alpha, its bar type by name and its edge distance in meters.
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
using ScageBusinessLibrary.Shared;

namespace Providers.Files
{
    public class PositionedBarTypeSerializer : ISerializerProxy<IPositionedBarType>, IXmlSerializable
    {
        public IPositionedBarType Value { get; set; }

        public ICircularSectionGeometry CircularSectionGeometry { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Number", Value.Number.ToString());
            writer.WriteAttributeString("Alpha", Value.PolarAngle.Degrees.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("BarType", Value.BarType.Name);
            writer.WriteAttributeString("EdgeDistance", Value.EdgeDistance.Meters.ToString(CultureInfo.InvariantCulture));
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            Value.Number = fromItem.IntAttributeValue("Number", Value.Number);
            Value.PolarAngle = UnitsNet.Angle.FromDegrees(fromItem.DoubleAttributeValue("Alpha", Value.PolarAngle.Degrees));
            // The bar type is looked up by name from IBarTypeProvider, with HA16 when the
            // attribute is absent. It is set before the edge distance because the R branch needs
            // its overall diameter.
            Value.BarType = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName(fromItem.StringAttributeValue("BarType", "HA16"));
            // NaN marks an absent R attribute. When R is given, the edge distance is half the
            // section diameter minus R minus half the bar's overall diameter: a 1.0 m diameter, R
            // of 0.40 m and a 0.02 m bar give 0.50 − 0.40 − 0.01 = 0.09 m. CircularSectionGeometry
            // must be set for this branch.
            var r = fromItem.DoubleAttributeValue("R", double.NaN);
            if (!double.IsNaN(r))
            {
                var gval = UnitsNet.Length.FromMeters(r);
                Value.EdgeDistance = CircularSectionGeometry.Diameter / 2 - gval - Value.BarType.OverallDiameter / 2;

            }
            else
            {
                Value.EdgeDistance = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("EdgeDistance", Value.EdgeDistance.Meters));
            }
        }
    }

}
