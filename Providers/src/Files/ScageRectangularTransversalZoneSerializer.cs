/*
 * Writes a rectangular transversal zone to XML and rebuilds it from an XElement. WriteXml puts
 * Ztop and Spacing as attributes on an element the caller has already opened. It then writes one
 * container element per bar collection, each child carrying its bar type and folding by name.
 * ContinueDeserialization reads the same layout back, turns each name into an object through
 * providers taken from the service locator, and appends one new bar per child to the zone's
 * collections. Value must be assigned before any member is called, as GetSerializerProxy does,
 * because every member reads it.
 */
using System.Xml.XPath;
using CommonServiceLocator;
using Providers.Module2;

namespace Providers.Files
{
    /// <summary>
    /// Registered in SerializerExtensions as the proxy for IRectangularTransversalZone, so one
    /// instance serves every zone and its Value is replaced on each lookup.
    /// </summary>
    public class ScageRectangularTransversalZoneSerializer : ISerializerProxy<ScageBusinessLibrary.Module2.IRectangularTransversalZone>
    {
        public ScageBusinessLibrary.Module2.IRectangularTransversalZone Value { get; set; }


        /// <summary>
        /// Returns no schema; the layout is defined only by WriteXml and ContinueDeserialization.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Loading from a raw XmlReader is not supported; zones are loaded through
        /// ContinueDeserialization from an already parsed XElement.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader) => throw new System.NotSupportedException();

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Lengths are stored in meters with the invariant culture, so a Ztop of 2.5 m is
            // written "2.5" whatever the machine's locale.
            writer.WriteAttributeString("Ztop", this.Value.Ztop.Meters.ToString(System.Globalization.CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Spacing", this.Value.Spacing.Meters.ToString(System.Globalization.CultureInfo.InvariantCulture));

            // Overlapping hoops are written without a PositionCode, unlike the other three
            // collections, and reading them back sets none either.
            writer.WriteStartElement("OverlappingHoopItems");
            foreach (ScageBusinessLibrary.Module2.IHoop item in this.Value.OverlappingHoopItems)
            {
                writer.WriteStartElement("OverlappingHoop");
                // Only names are stored. Loading depends on the folding and bar type providers
                // returning an object for the same name.
                writer.WriteAttributeString("BarType", item.BarType.Name);
                writer.WriteAttributeString("Folding", item.Folding.Name);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("HoopItems");
            foreach (ScageBusinessLibrary.Module2.IHoop item in this.Value.HoopItems)
            {
                writer.WriteStartElement("Hoop");
                writer.WriteAttributeString("BarType", item.BarType.Name);
                writer.WriteAttributeString("Folding", item.Folding.Name);
                writer.WriteAttributeString("PositionCode", item.PositionCode);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("StirrupItems");
            foreach (ScageBusinessLibrary.Module2.IStirrup item in this.Value.StirrupItems)
            {
                writer.WriteStartElement("Stirrup");
                writer.WriteAttributeString("BarType", item.BarType.Name);
                writer.WriteAttributeString("Folding", item.Folding.Name);
                writer.WriteAttributeString("PositionCode", item.PositionCode);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("CrossTieItems");
            foreach (ScageBusinessLibrary.Module2.ICrossTie item in this.Value.CrossTieItems)
            {
                writer.WriteStartElement("CrossTie");
                writer.WriteAttributeString("BarType", item.BarType.Name);
                writer.WriteAttributeString("Folding", item.Folding.Name);
                writer.WriteAttributeString("PositionCode", item.PositionCode);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        public void ContinueDeserialization(System.Xml.Linq.XElement fromItem)
        {
            // Each attribute falls back to the current value, so a missing Ztop leaves the zone's
            // Ztop unchanged instead of zeroing it.
            this.Value.Ztop = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("Ztop", this.Value.Ztop.Meters));
            this.Value.Spacing = UnitsNet.Length.FromMeters(fromItem.DoubleAttributeValue("Spacing", this.Value.Spacing.Meters));

            // OverlappingHoopItems : IHoop
            var xFile = fromItem.XPathSelectElement("OverlappingHoopItems");
            // A missing container element skips that collection. Children that are present are
            // added to the existing items without clearing them, so loading into a zone that
            // already holds bars keeps those bars too.
            if (xFile != null)
            {
                foreach (var item in xFile.Elements("OverlappingHoop"))
                {
                    // Each bar is built for the zone's parent cage. A missing Folding attribute
                    // falls back to "Folding_1" and a missing BarType to "HA16".
                    var newItem = new ScageBusinessLibrary.Module2.OverlappingHoop(
                        this.Value.ParentRectangularCage,
                        ServiceLocator.Current.GetInstance<IHoopFoldingProvider>().GetFoldingByName(item.StringAttributeValue("Folding", "Folding_1")),
                        ServiceLocator.Current.GetInstance<ScageBusinessLibrary.Shared.IBarTypeProvider>().GetBarTypeByName(item.StringAttributeValue("BarType", "HA16")));
                    this.Value.OverlappingHoopItems.Add(newItem);
                }
            }
            // HoopItems : IHoop
            xFile = fromItem.XPathSelectElement("HoopItems");
            if (xFile != null)
            {
                foreach (var item in xFile.Elements("Hoop"))
                {
                    var newItem = new ScageBusinessLibrary.Module2.Hoop(
                        this.Value.ParentRectangularCage,
                        ServiceLocator.Current.GetInstance<IHoopFoldingProvider>().GetFoldingByName(item.StringAttributeValue("Folding", "Folding_1")),
                        ServiceLocator.Current.GetInstance<ScageBusinessLibrary.Shared.IBarTypeProvider>().GetBarTypeByName(item.StringAttributeValue("BarType", "HA16")));
                    // Hoops default to PositionCode "1;1" when the attribute is absent, while
                    // stirrups and cross ties default to "1".
                    newItem.PositionCode = item.StringAttributeValue("PositionCode", "1;1");
                    this.Value.HoopItems.Add(newItem);
                }
            }
            // StirrupItems : IStirrup
            xFile = fromItem.XPathSelectElement("StirrupItems");
            if (xFile != null)
            {
                foreach (var item in xFile.Elements("Stirrup"))
                {
                    // Stirrup foldings come from IStirrupFoldingProvider and cross-tie foldings
                    // from ICrossTieFoldingProvider, not from the hoop provider, so the same
                    // folding name may resolve to a different object for each bar kind.
                    var newItem = new ScageBusinessLibrary.Module2.Stirrup(
                        this.Value.ParentRectangularCage,
                        ServiceLocator.Current.GetInstance<IStirrupFoldingProvider>().GetFoldingByName(item.StringAttributeValue("Folding", "Folding_1")),
                        ServiceLocator.Current.GetInstance<ScageBusinessLibrary.Shared.IBarTypeProvider>().GetBarTypeByName(item.StringAttributeValue("BarType", "HA16")));
                    newItem.PositionCode = item.StringAttributeValue("PositionCode", "1");
                    this.Value.StirrupItems.Add(newItem);
                }
            }
            // CrossTieItems : ICrossTie
            xFile = fromItem.XPathSelectElement("CrossTieItems");
            if (xFile != null)
            {
                foreach (var item in xFile.Elements("CrossTie"))
                {
                    var newItem = new ScageBusinessLibrary.Module2.CrossTie(
                        this.Value.ParentRectangularCage,
                        ServiceLocator.Current.GetInstance<ICrossTieFoldingProvider>().GetFoldingByName(item.StringAttributeValue("Folding", "Folding_1")),
                        ServiceLocator.Current.GetInstance<ScageBusinessLibrary.Shared.IBarTypeProvider>().GetBarTypeByName(item.StringAttributeValue("BarType", "HA16")));
                    newItem.PositionCode = item.StringAttributeValue("PositionCode", "1");
                    this.Value.CrossTieItems.Add(newItem);
                }
            }
        }
    }
}
