/*
 * Saves and restores a Uls phase source configuration. A partial factor, the source file, the
 * model type and two load cases are stored as attributes, and up to four optional variants as
 * child elements. Writing skips any variant that is null, and reading fills only the variants
 * whose elements are present, on the objects Value already holds. The layout matches the Sls
 * configuration with PartialFactor added, and streaming ReadXml throws.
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
	public class UlsFoxtaPhaseSourceConfigSerializer : ISerializerProxy<IUlsFoxtaPhaseSourceConfig>, IXmlSerializable
	{
		#region Public Methods

		public IUlsFoxtaPhaseSourceConfig Value { get; set; }

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void WriteXml(XmlWriter writer)
		{
			// PartialFactor is a double written in the invariant culture, so 1.35 becomes "1.35"
			// rather than "1,35" under a comma-decimal culture. All attributes come before the
			// child elements, because the writer can't add attributes after a child opens.
			writer.WriteAttributeString("PartialFactor", Value.PartialFactor.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("PhaseSourceFile", Value.PhaseSourceFile.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("FoxtaPhaseSourceModelType", Value.FoxtaPhaseSourceModelType.ToString());
			writer.WriteAttributeString("DirectionXPiecoefLoadCase", Value.DirectionXPiecoefLoadCase.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("DirectionYPiecoefLoadCase", Value.DirectionYPiecoefLoadCase.ToString(CultureInfo.InvariantCulture));
			// A null variant produces no element, which is how its absence is recorded; reading
			// then leaves that variant untouched.
			if (Value.GroupieVariant != null)
			{
				writer.WriteStartElement("GroupieVariant");
				Value.GroupieVariant?.GetSerializerProxy().WriteXml(writer);
				writer.WriteEndElement();
			}
			if (Value.DirectionXPiecoefVariant != null)
			{
				writer.WriteStartElement("DirectionXPiecoefVariant");
				Value.DirectionXPiecoefVariant?.GetSerializerProxy().WriteXml(writer);
				writer.WriteEndElement();
			}
			if (Value.DirectionYPiecoefVariant != null)
			{
				writer.WriteStartElement("DirectionYPiecoefVariant");
				Value.DirectionYPiecoefVariant?.GetSerializerProxy().WriteXml(writer);
				writer.WriteEndElement();
			}
			if (Value.DirectionZTaspieVariant != null)
			{
				writer.WriteStartElement("DirectionZTaspieVariant");
				Value.DirectionZTaspieVariant?.GetSerializerProxy().WriteXml(writer);
				writer.WriteEndElement();
			}
		}

		public void ReadXml(XmlReader reader) { throw new NotSupportedException(); }

		/// <summary>
		/// Attributes and child elements are read straight from fromItem. The caller passes the
		/// element that WriteXml filled, not a parent wrapper as the steel and circular result
		/// serializers expect.
		/// </summary>
		public void ContinueDeserialization(XElement fromItem)
		{
			Value.PartialFactor = fromItem.DoubleAttributeValue("PartialFactor", Value.PartialFactor);
			Value.PhaseSourceFile = fromItem.StringAttributeValue("PhaseSourceFile", Value.PhaseSourceFile);
			Value.FoxtaPhaseSourceModelType = fromItem.EnumAttributeValue("FoxtaPhaseSourceModelType", Value.FoxtaPhaseSourceModelType);
			Value.DirectionXPiecoefLoadCase = fromItem.StringAttributeValue("DirectionXPiecoefLoadCase", Value.DirectionXPiecoefLoadCase);
			Value.DirectionYPiecoefLoadCase = fromItem.StringAttributeValue("DirectionYPiecoefLoadCase", Value.DirectionYPiecoefLoadCase);
			// Groupie Variant
			var element = fromItem.XPathSelectElement("GroupieVariant");
			// The variant is filled in place through its own proxy, so the object must already
			// exist when its element is present; nothing here creates it.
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
