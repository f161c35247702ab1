/*
 * Saves and restores the settings of an Sls phase source configuration as XML. WriteXml puts the
 * scalar settings as attributes on the element the caller has already opened. It then nests each
 * non-null variant in its own named child element and hands that child to the variant's serializer
 * proxy. ContinueDeserialization reads the same names back from an XElement and fills the object
 * already held in Value, while streaming ReadXml throws.
 */
using ScageBusinessLibrary.Phasage;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Providers.Files
{
	public class SlsFoxtaPhaseSourceConfigSerializer : ISerializerProxy<ISlsFoxtaPhaseSourceConfig>, IXmlSerializable
	{
		#region Public Methods

		/// <summary>
		/// Both directions work on this object, so it must be set before WriteXml or
		/// ContinueDeserialization is called; each uses it straight away.
		/// </summary>
		public ISlsFoxtaPhaseSourceConfig Value { get; set; }

		/// <summary>
		/// Returning null is the usual IXmlSerializable answer when no schema is published.
		/// </summary>
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void WriteXml(XmlWriter writer)
		{
			// Attributes go first because an XmlWriter can only add attributes to the open element
			// before any child element is started. The invariant culture keeps the number format
			// the same on every machine.
			writer.WriteAttributeString("PhaseSourceFile", Value.PhaseSourceFile.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("FoxtaPhaseSourceModelType", Value.FoxtaPhaseSourceModelType.ToString());
			writer.WriteAttributeString("DirectionXPiecoefLoadCase", Value.DirectionXPiecoefLoadCase.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("DirectionYPiecoefLoadCase", Value.DirectionYPiecoefLoadCase.ToString(CultureInfo.InvariantCulture));
			// A null variant writes no element at all, so the file simply lacks that child and
			// reading later skips it.
			if (Value.GroupieVariant != null)
			{
				writer.WriteStartElement("GroupieVariant");
				Value.GroupieVariant.GetSerializerProxy().WriteXml(writer);
				writer.WriteEndElement();
			}
			if (Value.DirectionXPiecoefVariant != null)
			{
				writer.WriteStartElement("DirectionXPiecoefVariant");
				Value.DirectionXPiecoefVariant.GetSerializerProxy().WriteXml(writer);
				writer.WriteEndElement();
			}
			if (Value.DirectionYPiecoefVariant != null)
			{
				writer.WriteStartElement("DirectionYPiecoefVariant");
				Value.DirectionYPiecoefVariant.GetSerializerProxy().WriteXml(writer);
				writer.WriteEndElement();
			}
			if (Value.DirectionZTaspieVariant != null)
			{
				writer.WriteStartElement("DirectionZTaspieVariant");
				Value.DirectionZTaspieVariant.GetSerializerProxy().WriteXml(writer);
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Reading from a stream is refused; loading goes through ContinueDeserialization on an
		/// already parsed tree.
		/// </summary>
		public void ReadXml(XmlReader reader) { throw new NotSupportedException(); }

		/// <summary>
		/// fromItem is the element that carries the attributes written by WriteXml, not a parent
		/// wrapper; the variants are direct children of it.
		/// </summary>
		public void ContinueDeserialization(XElement fromItem)
		{
			// Each attribute is looked up by name, and the property's current value is passed
			// along as the second argument.
			Value.PhaseSourceFile = fromItem.StringAttributeValue("PhaseSourceFile", Value.PhaseSourceFile);
			Value.FoxtaPhaseSourceModelType = fromItem.EnumAttributeValue("FoxtaPhaseSourceModelType", Value.FoxtaPhaseSourceModelType);
			Value.DirectionXPiecoefLoadCase = fromItem.StringAttributeValue("DirectionXPiecoefLoadCase", Value.DirectionXPiecoefLoadCase);
			Value.DirectionYPiecoefLoadCase = fromItem.StringAttributeValue("DirectionYPiecoefLoadCase", Value.DirectionYPiecoefLoadCase);
			// Groupie Variant
			var element = fromItem.XPathSelectElement("GroupieVariant");
			// The variant is filled in place through its own proxy, so Value.GroupieVariant must
			// already exist whenever this element is present; nothing here creates it.
			if (element != null)
			{
				Value.GroupieVariant.GetSerializerProxy().ContinueDeserialization(element);
			}
			//Direction X Variant
			element = fromItem.XPathSelectElement("DirectionXPiecoefVariant");
			if (element != null)
			{
				Value.DirectionXPiecoefVariant.GetSerializerProxy().ContinueDeserialization(element);
			}
			//Direction Y Variant
			element = fromItem.XPathSelectElement("DirectionYPiecoefVariant");
			if (element != null)
			{
				Value.DirectionYPiecoefVariant.GetSerializerProxy().ContinueDeserialization(element);
			}
			//Direction Z Variant
			element = fromItem.XPathSelectElement("DirectionZTaspieVariant");
			if (element != null)
			{
				Value.DirectionZTaspieVariant.GetSerializerProxy().ContinueDeserialization(element);
			}
		}
		#endregion //Methods
	}
}
