/*
 * Persists Uls results of a circular section: allowable bending, its mobilization rate, the torsor
 * position and the equivalent torsor, along with nested shear results and an interaction diagram.
 * WriteXml writes the scalar values as attributes and each nested object as a named child filled
 * by that object's proxy. ContinueDeserialization finds the UlsCircularResults element under the
 * one given and reads the attributes back. It then hands that same element to the nested proxies.
 */
using ScageBusinessLibrary.Results.Circular;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using UnitsNet;

namespace Providers.Files
{
	public class UlsCircularResultsSerializer : ISerializerProxy<ICircularResultsUls>, IXmlSerializable
	{
		#region Public Methods

		public ICircularResultsUls Value { get; set; }

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void WriteXml(XmlWriter writer)
		{
			// Bending is stored in kilonewton-meters: 120 kN·m is written as "120" and read back
			// with FromKilonewtonMeters.
			writer.WriteAttributeString("AllowableBending", Value.AllowableBending.KilonewtonMeters.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("MobilizationRateOfBendingStrength", Value.MobilizationRateOfBendingStrength.ToString(CultureInfo.InvariantCulture));
			// Each tuple is split into two attributes suffixed 1 and 2, so a position of (2.5 m,
			// 0.4 m) becomes TorsorPosition1="2.5" and TorsorPosition2="0.4". The torsor's first
			// item is a force in kN and its second a torque in kN·m.
			writer.WriteAttributeString("TorsorPosition1", Value.TorsorPosition.Item1.Meters.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("TorsorPosition2", Value.TorsorPosition.Item2.Meters.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("EquivalentTorsor1", Value.EquivalentTorsor.Item1.Kilonewtons.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("EquivalentTorsor2", Value.EquivalentTorsor.Item2.KilonewtonMeters.ToString(CultureInfo.InvariantCulture));
			// Child elements come after every attribute, because the writer can't add attributes
			// to this element once a child is open.
			writer.WriteStartElement("UlsShearResults");
			Value.UlsShearResults.GetSerializerProxy().WriteXml(writer);
			writer.WriteEndElement();
			writer.WriteStartElement("UlsInteractionDiagram");
			Value.UlsInteractionDiagram.GetSerializerProxy().WriteXml(writer);
			writer.WriteEndElement();
		}

		public void ReadXml(XmlReader reader) { throw new NotSupportedException(); }

		public void ContinueDeserialization(XElement fromItem)
		{
			// A missing wrapper means there are no stored results, and the method returns before
			// touching Value.
			var descendant = fromItem.XPathSelectElement("UlsCircularResults");
			if (descendant == null)
				return;
			Value.AllowableBending = Torque.FromKilonewtonMeters(descendant.DoubleAttributeValue("AllowableBending", Value.AllowableBending.KilonewtonMeters));
			Value.MobilizationRateOfBendingStrength = descendant.DoubleAttributeValue("MobilizationRateOfBendingStrength",
												Value.MobilizationRateOfBendingStrength);
			// Tuple items are read-only, so a new tuple is built from both attributes instead of
			// the items being set one by one.
			Value.TorsorPosition = new Tuple<Length, Length>(Length.FromMeters(descendant.DoubleAttributeValue("TorsorPosition1", Value.TorsorPosition.Item1.Meters)),
													Length.FromMeters(descendant.DoubleAttributeValue("TorsorPosition2", Value.TorsorPosition.Item2.Meters)));
			Value.EquivalentTorsor = new Tuple<Force, Torque>(Force.FromKilonewtons(descendant.DoubleAttributeValue("EquivalentTorsor1", Value.EquivalentTorsor.Item1.Kilonewtons)),
													Torque.FromKilonewtonMeters(descendant.DoubleAttributeValue("EquivalentTorsor2", Value.EquivalentTorsor.Item2.KilonewtonMeters)));

			// The shear results and diagram get the element holding these attributes, so they
			// look up their own wrappers from that level.
			Value.UlsShearResults.GetSerializerProxy().ContinueDeserialization(descendant);
			Value.UlsInteractionDiagram.GetSerializerProxy().ContinueDeserialization(descendant);
		}
		#endregion //Methods
	}
}
