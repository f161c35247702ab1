/*
 * Loads and saves the application's option settings as an XML document: one child element per
 * setting, plus three card layouts. ReadXml does not create an options object; it updates the
 * IOptionFile already stored in Value, so Value must be set first. Elements that are missing or
 * fail to parse mostly leave the current setting as it is. WriteXml emits the whole document, from
 * the XML declaration to the Option root, so the two methods work as a pair through
 * IXmlSerializable. The ISerializerProxy entry point, ContinueDeserialization, is refused.
 */
using Providers.Options;
using ScageBusinessLibrary.Options;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using SydeNo.Localisation;
using SydeNo.ModelUtils;

namespace Providers.Files
{
    public class OptionFileSerializer : ISerializerProxy<IOptionFile>, IXmlSerializable
    {
        /// <summary>
        /// The options object that ReadXml updates in place and WriteXml reads from; neither method
        /// checks it for null.
        /// </summary>
        public IOptionFile Value { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// XNode.ReadFrom reads the entire current node and advances the reader past it. If that
        /// node is not an element, for example a comment, nothing in Value is changed.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // lecture d'un fichier d'option
            if (XNode.ReadFrom(reader) is not XElement root) return;

            // int.TryParse returns false for a null string, so a missing element and text such as
            // "abc" both keep the current count, while "4" sets it to 4.
            if (int.TryParse(root.XPathSelectElement("NumberOfBarsPerGroup")?.Value, out var numberOfBarsPerGroup))
            {
                Value.NumberOfBarsPerGroup = numberOfBarsPerGroup;
            }

            // bool.TryParse ignores case, so it accepts both the "True"/"False" that WriteXml
            // produces and a hand-edited "true".
            if (bool.TryParse(root.XPathSelectElement("CalculateAutomatically")?.Value, out var calculateAutomatically))
            {
                Value.CalculateAutomatically = calculateAutomatically;
            }

            if (bool.TryParse(root.XPathSelectElement("ChangeBendingMomentSignConvention")?.Value,
                    out var changeBendingMomentSignConvention))
            {
                Value.ChangeBendingMomentSignConvention = changeBendingMomentSignConvention;
            }

            if (bool.TryParse(root.XPathSelectElement("FillAutomaticallyLongitudinalBarDimensions")?.Value,
                    out var fillAutomaticallyLongitudinalBarDimensions))
            {
                Value.FillAutomaticallyLongitudinalBarDimensions = fillAutomaticallyLongitudinalBarDimensions;
            }

            // WriteXml only writes DisableModule2 when it is true, so a file without the element
            // keeps whatever Value already holds instead of resetting it to false.
            if (bool.TryParse(root.XPathSelectElement("DisableModule2")?.Value, out var disableModule2))
            {
                Value.DisableModule2 = disableModule2;
            }

            // When the element is missing, the parse receives "NominalDiameter", so the setting resets to
            // NominalDiameter rather than keeping its current value.
            if (Enum.TryParse(root.XPathSelectElement("DiameterUsedForSteelBarRepresentation")?.Value
                              ?? EnumDiameterSteelBarRepresentation.NominalDiameter.ToString(),
                    out EnumDiameterSteelBarRepresentation diameterUsedForSteelBarRepresentation))
            {
                // Text that Enum.TryParse cannot parse makes it return false, which leaves the
                // setting unchanged.
                Value.DiameterUsedForSteelBarRepresentation = diameterUsedForSteelBarRepresentation;
            }

            // For these plain strings, a missing element keeps the current value, while an empty
            // element sets an empty string.
            Value.CustomerImagePath = root.XPathSelectElement("CustomerImagePath")?.Value ?? Value.CustomerImagePath;
            Value.Language = root.XPathSelectElement("Language")?.Value ?? Value.Language;
            Value.SelectedKey = root.XPathSelectElement("SelectedKey")?.Value ?? Value.Language;

            // When UnitSystem is missing, it resets to Metric.
            if (Enum.TryParse(root.XPathSelectElement("UnitSystem")?.Value ?? EnumUnitSystem.Metric.ToString(), out EnumUnitSystem unitSystem))
            {
                Value.UnitSystem = unitSystem;
            }

            // layouts
            // gestion des materials et layouts en colonnes
            XElement cardNode = root.XPathSelectElement("GeometryAndMaterialLayout");

            // chargement des cas si ils existent
            if (cardNode != null)
            {
                // A layout element that is present replaces the whole layout, even if it has no
                // Column children; a missing element keeps the existing layout.
                Value.MaterialsLayout = new Layout();
                foreach (XElement column in cardNode.Elements("Column"))
                {
                    List<ILayoutableItem> list = new List<ILayoutableItem>();

                    // The list is added to the layout before it is filled; because it is the same
                    // reference, the cards added below still end up in the layout.
                    Value.MaterialsLayout.LayoutableItems.Add(list);

                    foreach (XElement card in column.Elements("Card"))
                    {
                        // Only the card's text is kept, as a type name. An empty Card element
                        // yields an item with an empty name, and a Column with no cards yields an
                        // empty list.
                        string typeName = card.Value;
                        list.Add(new LayoutableItem { TypeName = typeName });
                    }
                }
            }

            //CrossSection layout
            //gestion des layouts en colonnes
            cardNode = root.XPathSelectElement("CrossSectionsLayout");
            // chargement des cas si ils existent
            if (cardNode != null)
            {
                // Cross-section columns and cards are read exactly as the geometry and material
                // layout above.
                Value.CrossSectionsLayout = new Layout();
                foreach (XElement column in cardNode.Elements("Column"))
                {
                    List<ILayoutableItem> list = new List<ILayoutableItem>();

                    Value.CrossSectionsLayout.LayoutableItems.Add(list);

                    foreach (XElement card in column.Elements("Card"))
                    {
                        string typeName = card.Value;
                        list.Add(new LayoutableItem { TypeName = typeName });
                    }
                }
            }

            //Calculator layout
            //gestion des materials et layouts en colonnes
            cardNode = root.XPathSelectElement("CalculatorLayout");
            // chargement des cas si ils existent
            if (cardNode != null)
            {
                // Calculator columns and cards are read in the same way; this is the last step, so
                // any element after it is ignored.
                Value.CalculatorLayout = new Layout();
                foreach (XElement column in cardNode.Elements("Column"))
                {
                    List<ILayoutableItem> list = new List<ILayoutableItem>();

                    Value.CalculatorLayout.LayoutableItems.Add(list);

                    foreach (XElement card in column.Elements("Card"))
                    {
                        string typeName = card.Value;
                        list.Add(new LayoutableItem { TypeName = typeName });
                    }
                }
            }
        }

        /// <summary>
        /// Writes a complete document, so the writer must be at its start. Each value becomes an
        /// element under Option. ReadXml selects each element by name, so the order here is not
        /// relied on when reading.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("Option");

            // Language is taken from the current localisation setting, not from Value.Language, so
            // the file records the language in use at save time.
            writer.WriteElementString("Language", LocalizationProvider.GetCurrentLanguage());
            writer.WriteElementString("SelectedKey", Value.SelectedKey);
            writer.WriteElementString("UnitSystem", Value.UnitSystem.ToString());
            // Invariant culture keeps the number in a form that int.TryParse in ReadXml reads
            // back; for example, 4 is written as "4".
            writer.WriteElementString("NumberOfBarsPerGroup", Value.NumberOfBarsPerGroup.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("CustomerImagePath", Value.CustomerImagePath);
            writer.WriteElementString("CalculateAutomatically", Value.CalculateAutomatically.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("ChangeBendingMomentSignConvention", Value.ChangeBendingMomentSignConvention.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("FillAutomaticallyLongitudinalBarDimensions", Value.FillAutomaticallyLongitudinalBarDimensions.ToString(CultureInfo.InvariantCulture));
            // The enum member name is written as text, which Enum.TryParse in ReadXml maps back to
            // the same member.
            writer.WriteElementString("DiameterUsedForSteelBarRepresentation", Value.DiameterUsedForSteelBarRepresentation.ToString());

            if (Value.DisableModule2)
            {
                writer.WriteElementString("DisableModule2", Value.DisableModule2.ToString(CultureInfo.InvariantCulture));
            }

            //Layout
            //gestion des materials et layout de card en colonnes
            writer.WriteStartElement("GeometryAndMaterialLayout");
            // All three layouts are written unconditionally, so MaterialsLayout,
            // CrossSectionsLayout and CalculatorLayout must not be null. Each inner list becomes a
            // Column and each item's TypeName a Card, the same shape ReadXml rebuilds.
            foreach (IList<ILayoutableItem> column in Value.MaterialsLayout.LayoutableItems)
            {
                writer.WriteStartElement("Column");

                foreach (ILayoutableItem card in column)
                {
                    writer.WriteElementString("Card", card.TypeName);
                }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();

            //CrossSection layout
            //gestion des materials et layout de card en colonnes
            writer.WriteStartElement("CrossSectionsLayout");
            foreach (IList<ILayoutableItem> column in Value.CrossSectionsLayout.LayoutableItems)
            {
                writer.WriteStartElement("Column");

                foreach (ILayoutableItem card in column)
                {
                    writer.WriteElementString("Card", card.TypeName);
                }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();

            //Calculator layout
            //gestion des materials et layout de card en colonnes
            writer.WriteStartElement("CalculatorLayout");
            foreach (IList<ILayoutableItem> column in Value.CalculatorLayout.LayoutableItems)
            {
                writer.WriteStartElement("Column");

                foreach (ILayoutableItem card in column)
                {
                    writer.WriteElementString("Card", card.TypeName);
                }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();

            // The first end closes the Option root; WriteEndDocument then completes the document
            // started at the top.
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }

        /// <summary>
        /// Option files are read only through ReadXml; this ISerializerProxy entry point always
        /// throws.
        /// </summary>
        public void ContinueDeserialization(XElement fromItem)
        {
            throw new NotSupportedException();
        }
    }
}
