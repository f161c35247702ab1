/*
 * Saves and restores one cage element: its number, its top and bottom levels, and its transversal
 * zones and longitudinal bars, each list under its own wrapper element. In both directions the
 * attributes sit directly on the element the caller supplies. On load, each zone and bar is first
 * built with starting parts from providers and the service locator and tied to Value. Its own
 * proxy then reads its element before it is added to Value. CircularSectionGeometry should be set
 * on this serializer before loading, because it is passed on to the serializer of each bar.
 */
using CommonServiceLocator;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Shared;
using System;
using System.Globalization;
using System.Xml.Linq;
using System.Xml.XPath;
using UnitsNet;

namespace Providers.Files
{
    public class ScageCircularCageElementSerializer : ISerializerProxy<ICircularCageElement>
    {
        public ICircularCageElement Value { get; set; }
        /// <summary>
        /// Only loading uses this; it is forwarded to each longitudinal bar serializer.
        /// </summary>
        public ICircularSectionGeometry CircularSectionGeometry { get; set; }
        
        public System.Xml.Schema.XmlSchema? GetSchema()
        {
            return null;
        }
        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // The number and levels use the invariant culture, and the levels are stored in
            // meters.
            writer.WriteAttributeString("Number", Value.Number.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Ztop", Value.Ztop.Meters.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Zbottom", Value.Zbottom.Meters.ToString(CultureInfo.InvariantCulture));

            writer.WriteStartElement("TransversalZoneItems");
            foreach (ICircularTransversalZone zone in Value.GetTransversalZoneItems())
            {
                writer.WriteStartElement("TransversalZone");
                zone.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("LongitudinalBarItems");
            foreach (ICircularLongitudinalBar bar in Value.GetLongitudinalBarItems())
            {
                writer.WriteStartElement("LongitudinalBar");
                bar.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            Value.Number = fromItem.IntAttributeValue("Number", Value.Number);
            Value.Ztop = Length.FromMeters(fromItem.DoubleAttributeValue("Ztop", Value.Ztop.Meters));
            Value.Zbottom = Length.FromMeters(fromItem.DoubleAttributeValue("Zbottom", Value.Zbottom.Meters));

            // Zones and bars are added to whatever Value already holds, and nothing is cleared
            // here first.
            XElement? transversalZoneItems = fromItem.XPathSelectElement("TransversalZoneItems");
            if (transversalZoneItems != null)
            {
                // Both providers are resolved once, before the loop, and reused for every zone.
                IBarTypeProvider barTypeProvider = ServiceLocator.Current.GetInstance<IBarTypeProvider>();
                IRingFoldingProvider ringFoldingProvider = ServiceLocator.Current.GetInstance<IRingFoldingProvider>();
                foreach (XElement aItem in transversalZoneItems.Elements("TransversalZone"))
                {
                    // The new zone is attached to Value, and its ring to Value.ParentCircularCage,
                    // before the zone proxy reads aItem into it.
                    ICircularTransversalZone transversalZone = new CircularTransversalZone(this.Value, 
                                                                                           new Ring(this.Value.ParentCircularCage, 
                                                                                                   ringFoldingProvider.GetFirstFolding(), 
                                                                                                   barTypeProvider.GetBarTypeByName("")));
                    transversalZone.GetSerializerProxy().ContinueDeserialization(aItem);
                    Value.AddTransversalZone(transversalZone);
                }
            }

            XElement? longitudinalBarItems = fromItem.XPathSelectElement("LongitudinalBarItems");
            if (longitudinalBarItems != null)
            {
                foreach (XElement aItem in longitudinalBarItems.Elements("LongitudinalBar"))
                {
                    ICircularLongitudinalBar bar = new CircularLongitudinalBar(Value, new CircularLongitudinalBarWizard(ServiceLocator.Current.GetInstance<IBarTypeProvider>().GetBarTypeByName("")));
                    var serializerProxy = bar.GetSerializerProxy();
                    // The cast gives access to CircularSectionGeometry. If GetSerializerProxy
                    // returns another type, the cast throws InvalidCastException.
                    CircularLongitudinalBarSerializer serializer = (CircularLongitudinalBarSerializer)serializerProxy;
                    // The geometry is set before ContinueDeserialization so that it is available
                    // to the bar serializer while it reads aItem.
                    serializer.CircularSectionGeometry = CircularSectionGeometry;
                    serializer.ContinueDeserialization(aItem);
                    Value.AddLongitudinalBar(bar, false);
                }
            }
        }
    }
}
