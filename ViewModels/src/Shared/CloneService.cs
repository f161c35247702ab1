using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using Providers.Files;

namespace ViewModels.Shared
{
    /// <summary>
    /// Deep copy made by writing the object to XML and reading it back into a fresh instance from
    /// the provider, so the copy shares no references with the source.
    /// </summary>
    public static class CloneService
    {
        /// <summary>
        /// Provides a clone of an object
        /// </summary>
        /// <typeparam name="T">Return type, must implement IXmlSerializable and has a default constructor</typeparam>
        /// <param name="objToClone">Object to clone</param>
        /// <param name="newInstanceProvider">Delegate that provides a new instance of the type</param>
        /// <returns></returns>
        public static T Clone<T>(T objToClone, Func<T> newInstanceProvider) where T : class
        {
            var settings = new XmlWriterSettings()
            {
                Indent = true,
                IndentChars = "    ",
                NewLineHandling = NewLineHandling.Entitize
            };

            // The round trip goes through a new temporary file, which is deleted once the
            // round trip ends.
            string tempFile = Path.GetTempFileName();

            try
            {
                using (var writer = XmlWriter.Create(tempFile, settings))
                {
                    writer.WriteStartDocument();
                    // The proxy output is wrapped in a "Clone" element so the file has a single root;
                    // reading back takes that whole element.
                    writer.WriteStartElement("Clone");

                    objToClone.GetSerializerProxy().WriteXml(writer);
                    
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }

                // The new instance is created only after writing succeeds, so a failed write never
                // calls the provider.
                var newInstanceToReturn = newInstanceProvider();

                using (var reader = XmlReader.Create(tempFile))
                {
                    // Skips the XML declaration so ReadFrom starts at the "Clone" root element.
                    reader.MoveToContent();

                    var xml = XNode.ReadFrom(reader) as XElement;
                    newInstanceToReturn.GetSerializerProxy().ContinueDeserialization(xml);
                }

                return newInstanceToReturn;
            }
            finally
            {
                File.Delete(tempFile);
            }
        }
    }

}
