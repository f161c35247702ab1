/*
 * Copies a longitudinal bar wizard's settings to and from XML attributes. WriteXml puts N,
 * Position in metres, AlphaZero in degrees and the bar type name on the element the caller has
 * already opened. Reading goes only through ContinueDeserialization on a parsed XElement, since
 * ReadXml throws. Each numeric attribute falls back to the wizard's current value, so a missing
 * one leaves that setting as it was.
 */
using CommonServiceLocator;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Shared;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Providers.Files
{
    /// <summary>
    /// The settings a longitudinal bar's bars were laid out with: count, edge distance, first
    /// angle and bar type.
    /// </summary>
    public class CircularLongitudinalBarWizardSerializer : ISerializerProxy<ICircularLongitudinalBarWizard>, IXmlSerializable
    {
        public ICircularLongitudinalBarWizard Value { get; set; }

        public XmlSchema GetSchema() => null;

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("N", Value.N.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Position", Value.Position.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("AlphaZero", Value.AlphaZero.Degrees.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("BarType", Value.BarType.Name);
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            if (fromItem == null)
            {
                return;
            }

            Value.N = fromItem.IntAttributeValue("N", Value.N);
            Value.Position = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("Position", Value.Position.Meters));
            Value.AlphaZero = UnitsNet.Angle.FromDegrees(fromItem.DoubleAttributeValue("AlphaZero", Value.AlphaZero.Degrees));
            // Unlike the numbers, a missing BarType falls back to the name "HA16" rather than to
            // the current type. The lookup goes through the service locator, so an
            // IBarTypeProvider must be registered before reading.
            Value.BarType = ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName(fromItem.StringAttributeValue("BarType", "HA16"));
        }
    }
}
