/*
 * Writes the circular preliminary-design search settings as attributes: three steel-ratio types,
 * the ratio bounds, a value count, the steel position from the edge in meters and the SLS allowed
 * steel stress in megapascals. The diameters follow as Diameter child elements under a
 * DiameterItems element. Reading looks for a "CircularPreliminaryDesignResearchParameters" child.
 * Only the enum attributes fall back to their current values there. A missing numeric attribute
 * becomes NaN, or 0 for the count, and the diameter list is rebuilt from scratch, so a partial
 * file resets those settings instead of keeping them. Value must be assigned before either call.
 */
using CommonServiceLocator;
using Providers.Files;
using ScageBusinessLibrary.PreliminaryDesign;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using UnitsNet;

namespace Providers.Files
{
    public class CircularPreliminaryDesignResearchParametersSerializer: ISerializerProxy<ICircularPreliminaryDesignResearchParameters>, IXmlSerializable
    {
        public ICircularPreliminaryDesignResearchParameters Value { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void WriteXml(XmlWriter writer)
        {
            // Ratio types are written as enum member names, the form that EnumAttributeValue reads
            // back.
            writer.WriteAttributeString("MaximumLongitudinalSteelRatioType", Value.MaximumLongitudinalSteelRatioType.ToString());
            writer.WriteAttributeString("MinimumLongitudinalSteelRatioType", Value.MinimumLongitudinalSteelRatioType.ToString());
            writer.WriteAttributeString("LongitudinalRatioSteelMax", Value.LongitudinalRatioSteelMax.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("LongitudinalRatioSteelMin", Value.LongitudinalRatioSteelMin.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MinimumTransversalSteelRatioType", Value.MinimumTransversalSteelRatioType.ToString());
            writer.WriteAttributeString("TransversalRatioMin", Value.TransversalRatioMin.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("RatioSteelNumberOfValues", Value.RatioSteelNumberOfValues.ToString(CultureInfo.InvariantCulture));
            // The units written here, meters for the edge position and megapascals for the stress,
            // must match the From calls used when reading.
            writer.WriteAttributeString("SteelPositionFromEdge", Value.SteelPositionFromEdge.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("SteelSlsAllowedStress", Value.SteelSlsAllowedStress.Megapascals.ToString(CultureInfo.InvariantCulture));
            // The DiameterItems wrapper is written even when the list is empty. Each Diameter
            // element carries one attribute, also named Diameter, that holds the value in meters.
            writer.WriteStartElement("DiameterItems");
            foreach (var diameter in Value.DiameterItems)
            {
                writer.WriteStartElement("Diameter");
                writer.WriteAttributeString("Diameter", diameter.Value.Meters.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            // Unlike the results serializer, this method does not check fromItem for null. If the
            // child element is absent it returns and Value is left unchanged.
            var csObj = fromItem.XPathSelectElement("CircularPreliminaryDesignResearchParameters");

            if (csObj == null)
                return;

            Value.MaximumLongitudinalSteelRatioType = csObj.EnumAttributeValue<EnumSteelRatioType>("MaximumLongitudinalSteelRatioType", Value.MaximumLongitudinalSteelRatioType);
            Value.MinimumLongitudinalSteelRatioType = csObj.EnumAttributeValue<EnumSteelRatioType>("MinimumLongitudinalSteelRatioType", Value.MinimumLongitudinalSteelRatioType);
            // NaN, not the current value, is the fallback, so a missing attribute clears the
            // earlier bound to NaN.
            Value.LongitudinalRatioSteelMax = csObj.DoubleAttributeValue("LongitudinalRatioSteelMax", double.NaN);
            Value.LongitudinalRatioSteelMin = csObj.DoubleAttributeValue("LongitudinalRatioSteelMin", double.NaN);
            Value.MinimumTransversalSteelRatioType = csObj.EnumAttributeValue<EnumSteelRatioType>("MinimumTransversalSteelRatioType", Value.MinimumTransversalSteelRatioType);
            Value.TransversalRatioMin = csObj.DoubleAttributeValue("TransversalRatioMin", double.NaN);
            // A missing count becomes 0 rather than keeping the current number.
            Value.RatioSteelNumberOfValues = csObj.IntAttributeValue("RatioSteelNumberOfValues", 0);
            Value.SteelPositionFromEdge = Length.FromMeters(csObj.DoubleAttributeValue("SteelPositionFromEdge", double.NaN));
            Value.SteelSlsAllowedStress = Pressure.FromMegapascals(csObj.DoubleAttributeValue("SteelSlsAllowedStress", double.NaN));

            var ticsObj = csObj.XPathSelectElement("DiameterItems");

            // The list is cleared before the wrapper is checked, so a file without DiameterItems
            // leaves zero diameters instead of keeping the old ones.
            Value.DiameterItems.Clear();
            if (ticsObj != null)
            {
                foreach (var ticObj in ticsObj.Elements("Diameter"))
                {
                    // Each diameter is a new IDiameter from the service locator, added in document
                    // order. A Diameter element without the attribute yields a NaN length.
                    var tic = ServiceLocator.Current.GetInstance<IDiameter>();
                    tic.Value = Length.FromMeters(ticObj.DoubleAttributeValue("Diameter", double.NaN));

                    Value.DiameterItems.Add(tic);
                    

                }
            }
        }
    }
}
