/*
 * Stores the left and right steel areas of a section set as two attributes in square meters, and
 * reads them back onto the same objects.
 */
using ScageBusinessLibrary.Results;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using UnitsNet;

namespace Providers.Files
{
	public class SteelSectionsSetSerializer : ISerializerProxy<ISteelSectionsSet>, IXmlSerializable
	{
		#region Public Methods

		public ISteelSectionsSet Value { get; set; }

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void WriteXml(XmlWriter writer)
		{
			// For example, an area of 0.000314 m² is written as AsRight="0.000314"; the invariant
			// culture keeps the dot as the decimal separator.
			writer.WriteAttributeString("AsRight", Value.AsRight.Section.SquareMeters.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("AsLeft", Value.AsLeft.Section.SquareMeters.ToString(CultureInfo.InvariantCulture));
		}
		public void ReadXml(XmlReader reader) { throw new NotSupportedException(); }

		public void ContinueDeserialization(XElement fromItem)
		{
			// Area is rebuilt from the stored square-meter number, so writing and reading must
			// keep using the same unit.
			Value.AsRight.Section = Area.FromSquareMeters(fromItem.DoubleAttributeValue("AsRight", Value.AsRight.Section.SquareMeters));
			Value.AsLeft.Section = Area.FromSquareMeters(fromItem.DoubleAttributeValue("AsLeft", Value.AsLeft.Section.SquareMeters));
		}
		#endregion //Methods
	}
}
