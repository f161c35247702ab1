/*
 * Saves and restores a whole project as nested XML elements. Each child object is written by its
 * own serializer proxy inside an element named after the project property, and the design
 * parameter list is written as repeated Parameters elements. Restoring hands the project's own
 * element to every child proxy in a fixed order, because some proxies need objects that earlier
 * steps filled in. The same file also holds the rectangular section geometry proxy and a helper
 * that reads the running application's file version.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Wall;
using ScageBusinessLibrary.Module2;
using System.Globalization;
using UnitsNet;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Cases;
using System.Reflection;
using System.Diagnostics;

namespace Providers.Files;

public class ProjectSerializer : ISerializerProxy<IScageProject>, IXmlSerializable
{
    public IScageProject Value { get; set; }

    public XmlSchema GetSchema() => null;

    public void WriteXml(XmlWriter writer)
    {
        // WorkWidth is written with the default ToString and read back as an enum value by
        // ContinueDeserialization.
        writer.WriteAttributeString("WorkWidth", Value.WorkWidth.ToString());

        writer.WriteStartElement(nameof(Value.CalculationParameters));
        Value.CalculationParameters.GetSerializerProxy().WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteStartElement(nameof(Value.WallMaterial));
        Value.WallMaterial.GetSerializerProxy().WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteStartElement(nameof(Value.Phasage));
        Value.Phasage.GetSerializerProxy().WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteStartElement(nameof(Value.CrossSectionsCalculator));
        // Each design parameter set goes in its own Parameters element; an empty list still
        // produces an empty CrossSectionsCalculator element.
        foreach (IRectangularDesignParameters param in Value.CrossSectionsCalculator.DesignParameters)
        {
            writer.WriteStartElement("Parameters");
            param.GetSerializerProxy().WriteXml(writer);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        writer.WriteStartElement(nameof(Value.Cage));
        Value.Cage.GetSerializerProxy().WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteStartElement(nameof(Value.CircularCage));
        Value.CircularCage.GetSerializerProxy().WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteStartElement(nameof(Value.CircularPreliminaryDesign));
        Value.CircularPreliminaryDesign.GetSerializerProxy().WriteXml(writer);
        writer.WriteEndElement();
    }

    public void ReadXml(XmlReader reader)
    {
        throw new NotSupportedException();
    }

    public void ContinueDeserialization(System.Xml.Linq.XElement fromItem)
    {
        // Each child proxy receives the project element itself, not its own child element, and
        // locates what it needs from there. CalculationParameters must be restored before the
        // circular cage, which reads its section geometry.
        Value.CalculationParameters.GetSerializerProxy().ContinueDeserialization(fromItem);
        Value.WallMaterial.GetSerializerProxy().ContinueDeserialization(fromItem);
        PhasageSerializer phasageyProxy = Value.Phasage.GetSerializerProxy() as PhasageSerializer;
        phasageyProxy.Project = Value; // HACK : to continue the deserialization we need a reference to the other objects, passed them throu the project objet is not an OOP idea, but it works
        phasageyProxy.ContinueDeserialization(fromItem);
        Value.Cage.GetSerializerProxy().ContinueDeserialization(fromItem);

        ScageCircularCageSerializer circularCageProxy = Value.CircularCage.GetSerializerProxy() as ScageCircularCageSerializer;
        // This uses the geometry restored by the CalculationParameters call above, so it must stay
        // after that call and before the proxy reads its element.
        circularCageProxy.CircularSectionGeometry = Value.CalculationParameters.CircularSectionGeometry;
        circularCageProxy.ContinueDeserialization(fromItem);
        Value.CircularPreliminaryDesign.GetSerializerProxy().ContinueDeserialization(fromItem);

        Value.WorkWidth = fromItem.EnumAttributeValue("WorkWidth", Value.WorkWidth);


        // CrossSectionsCalculator
        XElement crossSectionsCalculatorElement = fromItem.XPathSelectElement("CrossSectionsCalculator");
        if (crossSectionsCalculatorElement != null)
        {
            // Each Parameters element yields a new instance from the service locator, which is
            // filled from that element and appended. Existing entries in DesignParameters are not
            // cleared first.
            foreach (XElement paramsElement in crossSectionsCalculatorElement.Elements("Parameters"))
            {
                IRectangularDesignParameters param = ServiceLocator.Current.GetInstance<IRectangularDesignParameters>();
                param.GetSerializerProxy().ContinueDeserialization(paramsElement);
                Value.CrossSectionsCalculator.DesignParameters.Add(param);
            }
        }
    }
}


public class RectangularSectionGeometrySerializer : ISerializerProxy<IRectangularSectionGeometry>, IXmlSerializable
{
    public XmlSchema GetSchema() => null;


    public void ReadXml(XmlReader reader)
    {
        throw new NotSupportedException();
    }

    public void WriteXml(XmlWriter writer)
    {

        // Lengths are stored as meter values with invariant culture, so a 0.8 m thickness is
        // written as 0.8 on any machine and is read back with Length.FromMeters.
        writer.WriteAttributeString("Thickness", this.Value.Thickness.Meters.ToString(CultureInfo.InvariantCulture));
        writer.WriteAttributeString("Width", this.Value.Width.Meters.ToString(CultureInfo.InvariantCulture));
    }

    public IRectangularSectionGeometry Value { get; set; }

    public void ContinueDeserialization(System.Xml.Linq.XElement fromItem)
    {
        // Without a RectangularSectionGeometry child, both dimensions keep their current values.
        XElement item = fromItem.XPathSelectElement("RectangularSectionGeometry");
        if (item == null)
        {
            return;
        }

        this.Value.Thickness = Length.FromMeters(item.DoubleAttributeValue("Thickness", this.Value.Thickness.Meters));
        this.Value.Width = Length.FromMeters(item.DoubleAttributeValue("Width", this.Value.Width.Meters));
    }
}



public static class Reflexion
{

  /// <summary>
  /// Returns the file version of the entry assembly, or an empty string when there is no entry
  /// assembly or it has no location. ScageFileSerializer writes this value as the Version
  /// attribute.
  /// </summary>
  public static string GetAppVersion()
  {
    Assembly entryAssembly = Assembly.GetEntryAssembly();
    if (entryAssembly == null || entryAssembly.Location == null)
    {
      return string.Empty;
    }
    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(entryAssembly.Location);
    return versionInfo.FileVersion;
  }
}
