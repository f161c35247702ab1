/*
 * Saves and restores the settings that drive the interaction-diagram preliminary design. These are
 * the steel ratio types and bounds, how many ratio values to try, the steel position from the
 * edge, the allowed SLS steel stress and a list of candidate bar diameters. WriteXml writes
 * attributes on the element the caller opened, plus a DiameterItems child. ContinueDeserialization
 * expects the parent of that element and selects the wrapper by its name. Lengths are kept in
 * meters and stress in megapascals.
 */
using CommonServiceLocator;
using ScageBusinessLibrary.PreliminaryDesign;
using System;
using System.Globalization;
using System.Xml.Linq;
using System.Xml.XPath;
using UnitsNet.Units;
using UnitsNet;

namespace Providers.Files
{
    public class InteractionDiagramGeneratorCircularPreliminaryDesignResearchParametersSerializer : ISerializerProxy<IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters>
    {
        public IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters Value { get; set; }
        public System.Xml.Schema.XmlSchema? GetSchema()
        {
            return null;
        }
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("MaximumLongitudinalSteelRatioType", Value.MaximumLongitudinalSteelRatioType.ToString());
            writer.WriteAttributeString("MinimumLongitudinalSteelRatioType", Value.MinimumLongitudinalSteelRatioType.ToString());
            writer.WriteAttributeString("MaxRatio", Value.MaxRatio.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("MinRatio", Value.MinRatio.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("RatioSteelNumberOfValues", Value.RatioSteelNumberOfValues.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("SteelPositionFromEdge", Value.SteelPositionFromEdge.Meters.ToString(CultureInfo.InvariantCulture));
            // Stress is written in megapascals and read back through Pressure.FromMegapascals, so
            // 435 MPa is stored as "435".
            writer.WriteAttributeString("SteelSlsAllowedStress", Value.SteelSlsAllowedStress.Megapascals.ToString(CultureInfo.InvariantCulture));

            writer.WriteStartElement("DiameterItems");
            // Each diameter becomes a Diameter element whose Diameter attribute holds the length
            // in meters, for example 0.025 for a 25 mm bar.
            foreach (IDiameter diameter in Value.DiameterItems)
            {
                writer.WriteStartElement("Diameter");
                writer.WriteAttributeString("Diameter", diameter.Value.Meters.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new NotSupportedException();
        }
        public void ContinueDeserialization(XElement fromItem)
        {
            XElement? rootNode = fromItem.XPathSelectElement("InteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters");
            // If the wrapper element is absent, every setting and the diameter list keep their
            // current contents.
            if (rootNode == null)
            {
                return;
            }

            Value.MaximumLongitudinalSteelRatioType = rootNode.EnumAttributeValue("MaximumLongitudinalSteelRatioType", Value.MaximumLongitudinalSteelRatioType);
            Value.MinimumLongitudinalSteelRatioType = rootNode.EnumAttributeValue("MinimumLongitudinalSteelRatioType", Value.MinimumLongitudinalSteelRatioType);
            // Unlike the enum fields, the numeric fields pass NaN, or 0 for
            // RatioSteelNumberOfValues, as the default argument instead of their current values.
            Value.MaxRatio = rootNode.DoubleAttributeValue("MaxRatio", double.NaN);
            Value.MinRatio = rootNode.DoubleAttributeValue("MinRatio", double.NaN);
            Value.RatioSteelNumberOfValues = rootNode.IntAttributeValue("RatioSteelNumberOfValues", 0);
            Value.SteelPositionFromEdge = Length.FromMeters(rootNode.DoubleAttributeValue("SteelPositionFromEdge", double.NaN));
            Value.SteelSlsAllowedStress = Pressure.FromMegapascals(rootNode.DoubleAttributeValue("SteelSlsAllowedStress", double.NaN));

            XElement? diameterItems = rootNode.XPathSelectElement("DiameterItems");
            // The list is emptied before the section is checked, so a file without DiameterItems
            // loads with no candidate diameters.
            Value.DiameterItems.Clear();
            if (diameterItems != null)
            {
                foreach (XElement aItem in diameterItems.Elements("Diameter"))
                {
                    // Each diameter is resolved from the service locator, and only its Value is
                    // set from the file.
                    IDiameter diameterItem= ServiceLocator.Current.GetInstance<IDiameter>();
                    diameterItem.Value = Length.FromMeters(aItem.DoubleAttributeValue("Diameter", double.NaN));
                    Value.DiameterItems.Add(diameterItem);
                }
            }
        }
    }
}
