/*
 * Saves the steel material properties (Fyk, Es, the strain ratio, branch and class) as attributes
 * on the open element. It restores them from a child element named Steel under the element handed
 * in.
 */
using ScageBusinessLibrary.Wall;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using UnitsNet;

namespace Providers.Files
{
	public class SteelSerializer : ISerializerProxy<ISteel>, IXmlSerializable
	{

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader) { throw new NotSupportedException(); }

		public void WriteXml(XmlWriter writer)
		{

			// Pressures are stored as plain megapascal numbers: a Fyk of 500 MPa becomes
			// Fyk="500", and reading turns it back with FromMegapascals.
			writer.WriteAttributeString("Fyk", Value.Fyk.Megapascals.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("Es", Value.Es.Megapascals.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("EpsilonUdEpsilonUk", Value.EpsilonUdEpsilonUk.ToString(CultureInfo.InvariantCulture));
			// ToString on an enum writes the member's name for defined values.
			writer.WriteAttributeString("Branch", Value.Branch.ToString());
			writer.WriteAttributeString("Class", Value.Class.ToString());
		}

		public ISteel Value { get; set; }

		public void ContinueDeserialization(XElement fromItem)
		{
			// The caller passes the parent, so the Steel wrapper is looked up here. If it is
			// missing, the method returns and Value stays unchanged.
			var element = fromItem.XPathSelectElement("Steel");
			if (element == null)
				return;
			Value.Fyk = Pressure.FromMegapascals(element.DoubleAttributeValue("Fyk", Value.Fyk.Megapascals));
			Value.EpsilonUdEpsilonUk = element.DoubleAttributeValue("EpsilonUdEpsilonUk", Value.EpsilonUdEpsilonUk);
			Value.Es = Pressure.FromMegapascals(element.DoubleAttributeValue("Es", Value.Es.Megapascals));
			Value.Branch = element.EnumAttributeValue("Branch", Value.Branch);
			Value.Class = element.EnumAttributeValue("Class", Value.Class);
		}
	}
}
