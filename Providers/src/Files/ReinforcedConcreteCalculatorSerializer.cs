/*
 * Saves and restores the calculator that holds calculation parameters, wall material, and the
 * rectangular and circular design parameter lists. Writing puts each part in its own element, with
 * the lists as repeated Parameters children. Restoring finds the ReinforcedConcreteCalculator
 * child of the element it is given and hands that child to the nested proxies.
 * CalculationParameters is restored before the circular list because each circular proxy takes its
 * section geometry from it.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Wall;
using ScageBusinessLibrary.Shared;
using System.Xml.XPath;

namespace Providers.Files;

public class ReinforcedConcreteCalculatorSerializer : ISerializerProxy<IReinforcedConcreteCalculator>, IXmlSerializable
{
    public IReinforcedConcreteCalculator Value { get; set; }

    public XmlSchema GetSchema() => null;

    public void WriteXml(XmlWriter writer)
    {
        writer.WriteStartElement(nameof(this.Value.CalculationParameters));
        this.Value.CalculationParameters.GetSerializerProxy().WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteStartElement(nameof(this.Value.WallMaterial));
        this.Value.WallMaterial.GetSerializerProxy().WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteStartElement(nameof(this.Value.DesignParameters));
        foreach (IRectangularDesignParameters param in this.Value.DesignParameters)
        {
            writer.WriteStartElement("Parameters");
            param.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        // The circular list's element name is a literal rather than a nameof name, and reading
        // looks it up by the same literal.
        writer.WriteStartElement("CircularDesignParameters");
        foreach (ICircularDesignParameters param in this.Value.CircularDesignParameters)
        {
            writer.WriteStartElement("Parameters");
            param.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }

    public void ReadXml(XmlReader reader)
    {
        throw new NotSupportedException();
    }

    public void ContinueDeserialization(System.Xml.Linq.XElement fromItem)
    {
        // Without a ReinforcedConcreteCalculator child, nothing is changed.
        XElement item = fromItem.XPathSelectElement("ReinforcedConcreteCalculator");
        if (item == null)
        {
            return;
        }

        this.Value.CalculationParameters.GetSerializerProxy().ContinueDeserialization(item);
        this.Value.WallMaterial.GetSerializerProxy().ContinueDeserialization(item);

        XElement designParamsElement = item.XPathSelectElement("DesignParameters");
        if (designParamsElement != null)
        {
            // Each Parameters element creates a fresh instance through the service locator and
            // appends it, so restoring into a calculator that already has entries adds to them.
            foreach (XElement paramsElement in designParamsElement.Elements("Parameters"))
            {
                IRectangularDesignParameters param = ServiceLocator.Current.GetInstance<IRectangularDesignParameters>();
                param.GetSerializerProxy().ContinueDeserialization(paramsElement);
                this.Value.DesignParameters.Add(param);
            }
        }

        XElement circularDesignParamsElement = item.XPathSelectElement("CircularDesignParameters");
        if (circularDesignParamsElement != null)
        {
            foreach (XElement paramsElement in circularDesignParamsElement.Elements("Parameters"))
            {
                ICircularDesignParameters param = ServiceLocator.Current.GetInstance<ICircularDesignParameters>();
                // The geometry has to be set on the proxy before its ContinueDeserialization runs,
                // which is why the proxy is cast to its concrete type here.
                CircularDesignParametersSerializer proxy = param.GetSerializerProxy() as CircularDesignParametersSerializer;
                proxy.CircularSectionGeometry = this.Value.CalculationParameters.CircularSectionGeometry;
                proxy.ContinueDeserialization(paramsElement);
                this.Value.CircularDesignParameters.Add(param);
            }
        }
    }
}
