/*
 * Defines an XML-serializable wrapper around a reference-type Value, with ContinueDeserialization
 * taking an XElement to carry reading further.
 */
namespace Providers.Files
{
    using System.Xml.Linq;
    using System.Xml.Serialization;

    public interface ISerializerProxy<TInstanceType> : IXmlSerializable where TInstanceType : class
    {
        TInstanceType Value { get; set; }
        void ContinueDeserialization(XElement fromItem);
    }
}
