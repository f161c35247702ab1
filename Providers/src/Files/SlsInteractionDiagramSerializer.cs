/*
 * Writes and reads the four Sls interaction diagrams of a result: positive and negative, each with
 * a concrete-only counterpart. WriteXml wraps each diagram in a child element named after it and
 * leaves the contents to that diagram's serializer proxy. ContinueDeserialization expects a parent
 * element that holds an SlsInteractionDiagram wrapper. It finds the same four children under that
 * wrapper and fills the existing diagram objects in place.
 */
using ScageBusinessLibrary.Results.Circular;
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Providers.Files
{
	internal class SlsInteractionDiagramSerializer : ISerializerProxy<IInteractionDiagramSls>, IXmlSerializable
	{
		#region Public Methods

		public IInteractionDiagramSls Value { get; set; }

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void WriteXml(XmlWriter writer)
		{
			// Unlike the optional variants in the configuration serializers, all four elements are
			// written every time, so each diagram property must be set.
			writer.WriteStartElement("SlsPositiveInteractionDiagram");
			Value.SlsPositiveInteractionDiagram.GetSerializerProxy().WriteXml(writer);
			writer.WriteEndElement();

			writer.WriteStartElement("SlsNegativeInteractionDiagram");
			Value.SlsNegativeInteractionDiagram.GetSerializerProxy().WriteXml(writer);
			writer.WriteEndElement();
			
			writer.WriteStartElement("SlsPositiveInteractionDiagramOnlyConcrete");
			Value.SlsPositiveInteractionDiagramOnlyConcrete.GetSerializerProxy().WriteXml(writer);
			writer.WriteEndElement();

			writer.WriteStartElement("SlsNegativeInteractionDiagramOnlyConcrete");
			Value.SlsNegativeInteractionDiagramOnlyConcrete.GetSerializerProxy().WriteXml(writer);
			writer.WriteEndElement();
		}

		public void ReadXml(XmlReader reader) { throw new NotSupportedException(); }

		public void ContinueDeserialization(XElement fromItem)
		{
			// fromItem is one level above the wrapper, because the caller passes the element that
			// contains SlsInteractionDiagram. Without the wrapper the method returns and the
			// diagrams are left as they are.
			var diagramElement = fromItem.XPathSelectElement("SlsInteractionDiagram");
			if (diagramElement == null)
				return;

			// The four children are fetched by name, so their order in the file doesn't matter.
			var element = diagramElement.XPathSelectElement("SlsPositiveInteractionDiagram");
			Value.SlsPositiveInteractionDiagram.GetSerializerProxy().ContinueDeserialization(element);
			var negativeDiagram = diagramElement.XPathSelectElement("SlsNegativeInteractionDiagram");
			Value.SlsNegativeInteractionDiagram.GetSerializerProxy().ContinueDeserialization(negativeDiagram);

			var slsPositiveInteractionDiagramOnlyConcrete = diagramElement.XPathSelectElement("SlsPositiveInteractionDiagramOnlyConcrete");
			Value.SlsPositiveInteractionDiagramOnlyConcrete.GetSerializerProxy().ContinueDeserialization(slsPositiveInteractionDiagramOnlyConcrete);

			var slsNegativeInteractionDiagramOnlyConcrete = diagramElement.XPathSelectElement("SlsNegativeInteractionDiagramOnlyConcrete");
			Value.SlsNegativeInteractionDiagramOnlyConcrete.GetSerializerProxy().ContinueDeserialization(slsNegativeInteractionDiagramOnlyConcrete);
		}

		#endregion //Methods
	}
}
