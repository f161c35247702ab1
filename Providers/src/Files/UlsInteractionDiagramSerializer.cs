/*
 * Saves and restores the four ULS interaction-diagram segment lists of an IInteractionDiagramUls:
 * the positive and negative diagrams, each for the full section and for concrete only. WriteXml
 * emits one wrapper element per list, with a Segment element for each segment, and each segment's
 * own serializer proxy writes its content inside that element. Reading goes through
 * ContinueDeserialization rather than ReadXml. It looks for an UlsInteractionDiagram child, and
 * for each wrapper found it creates a segment from the service locator, lets the segment's proxy
 * fill it from the Segment element, then appends it. Value must be set before either direction is
 * used.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using CommonServiceLocator;
using ScageBusinessLibrary.Results.Circular;
using System.Xml.XPath;

namespace Providers.Files
{
    /// <summary>
    /// Value is both the source that WriteXml reads and the target that ContinueDeserialization
    /// fills.
    /// </summary>
    public class UlsInteractionDiagramSerializer : ISerializerProxy<IInteractionDiagramUls>, IXmlSerializable
    {
        public IInteractionDiagramUls Value
        {
            get;
            set;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The UlsInteractionDiagram element that ContinueDeserialization searches for is not
        /// written here. It must surround this output, or the lists cannot be read back.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("UlsPositiveInteractionDiagram");
            foreach (var segment in Value.UlsPositiveInteractionDiagram)
            {
                writer.WriteStartElement("Segment");
                segment.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteStartElement("UlsNegativeInteractionDiagram");

            foreach (var segment in Value.UlsNegativeInteractionDiagram)
            {
                writer.WriteStartElement("Segment");
                segment.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteStartElement("UlsPositiveDiagramInteractionOnlyConcrete");
            foreach (var segment in Value.UlsPositiveDiagramInteractionOnlyConcrete)
            {
                writer.WriteStartElement("Segment");
                segment.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteStartElement("UlsNegativeDiagramInteractionOnlyConcrete");
            foreach (var segment in Value.UlsNegativeDiagramInteractionOnlyConcrete)
            {
                writer.WriteStartElement("Segment");
                segment.GetSerializerProxy().WriteXml(writer);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Reading through XmlSerializer is refused. Restoring works only through
        /// ContinueDeserialization on an element that is already loaded.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A wrapper that is absent leaves its list untouched. Segments that are read are appended
        /// after any segments the lists already hold and never replace them.
        /// </summary>
        public void ContinueDeserialization(XElement fromItem)
        {
            var uls = fromItem.XPathSelectElement("UlsInteractionDiagram");

            if (uls == null)
            {
                return;
            }

            var positive = uls.XPathSelectElement("UlsPositiveInteractionDiagram");

            if (positive != null)
            {
                foreach (var segments in positive.Elements("Segment"))
                {
                    // Each Segment element gets a new instance from the service locator, so
                    // IInteractionDiagramSegment must be registered there. The segment's proxy
                    // receives the Segment element itself.
                    var segment = ServiceLocator.Current.GetInstance<IInteractionDiagramSegment>();

                    segment.GetSerializerProxy().ContinueDeserialization(segments);
                    Value.UlsPositiveInteractionDiagram.Add(segment);
                }
            }

            var negative = uls.XPathSelectElement("UlsNegativeInteractionDiagram");

            if (negative != null)
            {
                foreach (var segments in negative.Elements("Segment"))
                {
                    var segment = ServiceLocator.Current.GetInstance<IInteractionDiagramSegment>();

                    segment.GetSerializerProxy().ContinueDeserialization(segments);
                    Value.UlsNegativeInteractionDiagram.Add(segment);
                }
            }

            var comprDiagramPositive = uls.XPathSelectElement("UlsPositiveDiagramInteractionOnlyConcrete");

            if (comprDiagramPositive != null)
            {
                foreach (var segments in comprDiagramPositive.Elements("Segment"))
                {
                    var segment = ServiceLocator.Current.GetInstance<IInteractionDiagramSegment>();

                    segment.GetSerializerProxy().ContinueDeserialization(segments);
                    Value.UlsPositiveDiagramInteractionOnlyConcrete.Add(segment);
                }
            }

            var comprDiagramNegative = uls.XPathSelectElement("UlsNegativeDiagramInteractionOnlyConcrete");

            if (comprDiagramNegative != null)
            {
                foreach (var segments in comprDiagramNegative.Elements("Segment"))
                {
                    var segment = ServiceLocator.Current.GetInstance<IInteractionDiagramSegment>();

                    segment.GetSerializerProxy().ContinueDeserialization(segments);
                    Value.UlsNegativeDiagramInteractionOnlyConcrete.Add(segment);
                }
            }
        }
    }
}
