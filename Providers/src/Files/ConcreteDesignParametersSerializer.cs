/*
 * Copies a set of concrete design parameters to and from XML attributes, one per scalar, with
 * every number in invariant culture and every stress in megapascals. WriteXml only adds attributes
 * to an element that the caller has already opened. The reverse path is ContinueDeserialization,
 * which takes an XElement and updates the object in Value in place; ReadXml is not supported. Each
 * lockable quantity travels as two attributes: a "Manuel" flag for IsLocked, and the value itself.
 * Value must be assigned before either direction is used.
 */
using CommonServiceLocator;
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using ScageBusinessLibrary.Wall;
using System.Globalization;
using ScageBusinessLibrary;
using System.Xml.XPath;

namespace Providers.Files
{
    public class ConcreteDesignParametersSerializer : ISerializerProxy<IConcreteDesignParameters>, IXmlSerializable
    {
        #region Implementation IXmlSerializable
        /// <summary>
        /// Returning null from GetSchema is the usual IXmlSerializable convention; no schema is
        /// published for this element.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Reading from an XmlReader is refused, so callers must parse the file into an
            // XElement and call ContinueDeserialization.
            throw new NotSupportedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Invariant culture keeps the decimal separator a dot whatever the machine locale, so
            // a coefficient of 0.85 is written as "0.85" and never as "0,85", which the reader
            // depends on.
            writer.WriteAttributeString("K1", Value.K1.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("K2", Value.K2.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Kf", Value.Kf.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("K3", Value.K3.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("AlphaCc", Value.AlphaCc.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("AlphaCt", Value.AlphaCt.ToString(CultureInfo.InvariantCulture));
            
            writer.WriteAttributeString("CotgTheta", Value.CotgTheta.ToString(CultureInfo.InvariantCulture));

            // Only the magnitude in megapascals is stored, with no unit text, and the reader
            // rebuilds it with Pressure.FromMegapascals. Changing the unit on one side alone would
            // silently rescale the value.
            writer.WriteAttributeString("Cmax", Value.Cmax.Megapascals.ToString(CultureInfo.InvariantCulture));
            // Booleans formatted this way come out as "True" or "False".
            writer.WriteAttributeString("CompressionLimited", Value.CompressionLimited.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("EnsureMeanStress", Value.EnsureMeanStress.ToString(CultureInfo.InvariantCulture));

            // Each locked quantity is written as a pair. For example, an Fck of 30 MPa that the
            // user has locked becomes FckManuel="True" Fck="30". The attribute names must stay
            // identical to those read in ContinueDeserialization.
            writer.WriteAttributeString("FckManuel", Value.Fck.IsLocked.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Fck", Value.Fck.Value.Megapascals.ToString(CultureInfo.InvariantCulture));
            
            writer.WriteAttributeString("FctmManuel", Value.Fctm.IsLocked.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Fctm", Value.Fctm.Value.Megapascals.ToString(CultureInfo.InvariantCulture));

            writer.WriteAttributeString("Fctk005Manuel", Value.Fctk005.IsLocked.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Fctk005", Value.Fctk005.Value.Megapascals.ToString(CultureInfo.InvariantCulture));

            writer.WriteAttributeString("FckStarManuel", Value.FckStar.IsLocked.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("FckStar", Value.FckStar.Value.Megapascals.ToString(CultureInfo.InvariantCulture));

            writer.WriteAttributeString("SlsSigmaMeanAllowedManuel", Value.SlsSigmaMeanAllowed.IsLocked.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("SlsSigmaMeanAllowed", Value.SlsSigmaMeanAllowed.Value.Megapascals.ToString(CultureInfo.InvariantCulture));
            
            writer.WriteAttributeString("SlsSigmaMaxAllowedManuel", Value.SlsSigmaMaxAllowed.IsLocked.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("SlsSigmaMaxAllowed", Value.SlsSigmaMaxAllowed.Value.Megapascals.ToString(CultureInfo.InvariantCulture));
            
            writer.WriteAttributeString("UlsFcdManuel", Value.UlsFcd.IsLocked.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("UlsFcd", Value.UlsFcd.Value.Megapascals.ToString(CultureInfo.InvariantCulture));

            writer.WriteAttributeString("UlsFctdManuel", Value.UlsFctd.IsLocked.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("UlsFctd", Value.UlsFctd.Value.Megapascals.ToString(CultureInfo.InvariantCulture));

            writer.WriteAttributeString("UlsAccFcdManuel", Value.UlsAccFcd.IsLocked.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("UlsAccFcd", Value.UlsAccFcd.Value.Megapascals.ToString(CultureInfo.InvariantCulture));

            writer.WriteAttributeString("UlsAccFctdManuel", Value.UlsAccFctd.IsLocked.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("UlsAccFctd", Value.UlsAccFctd.Value.Megapascals.ToString(CultureInfo.InvariantCulture));
        }

        public void ContinueDeserialization(XElement fromItem)
        {
            // Unlike WriteXml, which writes onto whatever element it is given, this method looks
            // for a child element named ConcreteDesignParameters, so the caller must pass the
            // parent element. If that child is absent, the method returns and every value keeps
            // its current setting.
            var item = fromItem.XPathSelectElement("ConcreteDesignParameters");
            if (item == null)
                return;
            // The current value is passed as the second argument, the fallback, so an attribute
            // missing from an older or partial file leaves that parameter unchanged.
            Value.K1 = item.DoubleAttributeValue("K1", Value.K1);
            Value.K2 = item.DoubleAttributeValue("K2", Value.K2);
            Value.Kf = item.DoubleAttributeValue("Kf", Value.Kf);
            Value.K3 = item.DoubleAttributeValue("K3", Value.K3);
            Value.AlphaCc = item.DoubleAttributeValue("AlphaCc", Value.AlphaCc);
            Value.AlphaCt = item.DoubleAttributeValue("AlphaCt", Value.AlphaCt);
            Value.CotgTheta = item.DoubleAttributeValue("CotgTheta", Value.CotgTheta);
            // Cmax is rebuilt from its stored megapascal number, mirroring the Megapascals
            // property used when writing.
            Value.Cmax =  UnitsNet.Pressure.FromMegapascals(item.DoubleAttributeValue("Cmax", Value.Cmax.Megapascals));
            Value.CompressionLimited = item.BoolAttributeValue("CompressionLimited", Value.CompressionLimited);
            Value.EnsureMeanStress = item.BoolAttributeValue("EnsureMeanStress", Value.EnsureMeanStress);

            // For each pair, the lock flag is restored first and the stressed value second,
            // keeping the same pairing as the writer.
            Value.Fck.IsLocked = item.BoolAttributeValue("FckManuel", Value.Fck.IsLocked);
            Value.Fck.Value = UnitsNet.Pressure.FromMegapascals(item.DoubleAttributeValue("Fck", Value.Fck.Value.Megapascals));
            Value.Fctm.IsLocked = item.BoolAttributeValue("FctmManuel", Value.Fctm.IsLocked);
            Value.Fctm.Value = UnitsNet.Pressure.FromMegapascals(item.DoubleAttributeValue("Fctm", Value.Fctm.Value.Megapascals));
            Value.Fctk005.IsLocked = item.BoolAttributeValue("Fctk005Manuel", Value.Fctk005.IsLocked);
            Value.Fctk005.Value = UnitsNet.Pressure.FromMegapascals(item.DoubleAttributeValue("Fctk005", Value.Fctk005.Value.Megapascals));
            Value.FckStar.IsLocked = item.BoolAttributeValue("FckStarManuel", Value.FckStar.IsLocked);
            Value.FckStar.Value = UnitsNet.Pressure.FromMegapascals(item.DoubleAttributeValue("FckStar", Value.FckStar.Value.Megapascals));

            Value.SlsSigmaMeanAllowed.IsLocked = item.BoolAttributeValue("SlsSigmaMeanAllowedManuel", Value.SlsSigmaMeanAllowed.IsLocked);
            Value.SlsSigmaMeanAllowed.Value = UnitsNet.Pressure.FromMegapascals(item.DoubleAttributeValue("SlsSigmaMeanAllowed", Value.SlsSigmaMeanAllowed.Value.Megapascals));
            Value.SlsSigmaMaxAllowed.IsLocked = item.BoolAttributeValue("SlsSigmaMaxAllowedManuel", Value.SlsSigmaMaxAllowed.IsLocked);
            Value.SlsSigmaMaxAllowed.Value = UnitsNet.Pressure.FromMegapascals(item.DoubleAttributeValue("SlsSigmaMaxAllowed", Value.SlsSigmaMaxAllowed.Value.Megapascals));

            Value.UlsFcd.IsLocked = item.BoolAttributeValue("UlsFcdManuel", Value.UlsFcd.IsLocked);
            Value.UlsFcd.Value = UnitsNet.Pressure.FromMegapascals(item.DoubleAttributeValue("UlsFcd", Value.UlsFcd.Value.Megapascals));
            Value.UlsFctd.IsLocked = item.BoolAttributeValue("UlsFctdManuel", Value.UlsFctd.IsLocked);
            Value.UlsFctd.Value = UnitsNet.Pressure.FromMegapascals(item.DoubleAttributeValue("UlsFctd", Value.UlsFctd.Value.Megapascals));

            Value.UlsAccFcd.IsLocked = item.BoolAttributeValue("UlsAccFcdManuel", Value.UlsAccFcd.IsLocked);
            Value.UlsAccFcd.Value = UnitsNet.Pressure.FromMegapascals(item.DoubleAttributeValue("UlsAccFcd", Value.UlsAccFcd.Value.Megapascals));
            Value.UlsAccFctd.IsLocked = item.BoolAttributeValue("UlsAccFctdManuel", Value.UlsAccFctd.IsLocked);
            Value.UlsAccFctd.Value = UnitsNet.Pressure.FromMegapascals(item.DoubleAttributeValue("UlsAccFctd", Value.UlsAccFctd.Value.Megapascals));
        }
        #endregion

        #region Implementation ISerializerProxy
        /// <summary>
        /// This is the object being serialized, and it is also the target that deserialization
        /// mutates; no new instance is created here. It must be non-null before either method runs.
        /// </summary>
        public IConcreteDesignParameters Value { get; set; } 
        #endregion
    }
}
