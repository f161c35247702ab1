/*
 * Holds one shared serializer proxy per business interface and offers extension methods built on
 * them. GetSerializerProxy looks up the proxy registered for the compile-time type, stores the
 * object in its Value and returns it. Proxies call it in turn for nested objects, which is how a
 * whole object tree is written or read. Serialize opens an indented file writer and hands it to a
 * proxy. DeserializeFromFile and DeserializeFromString open an XmlReader, move to the root element
 * and call the proxy's ReadXml, logging XML errors through the service locator's logger.
 */
using System.Collections.Generic;
using ScageBusinessLibrary;

namespace Providers.Files
{
    public static class SerializerExtensions
    {
        /// <summary>
        /// Keys are interface types and values are the single proxy instance for each. Values are
        /// stored as object because every proxy implements ISerializerProxy with a different type
        /// argument; GetSerializerProxy casts them back.
        /// </summary>
        private static IDictionary<System.Type, object> _serializers = new Dictionary<System.Type, object>();
        /// <summary>
        /// Runs once, before the class is first used. Dictionary.Add throws on a duplicate key, so
        /// registering the same interface twice makes the type initializer fail, and every later
        /// call into this class then throws TypeInitializationException.
        /// </summary>
        static SerializerExtensions()
        {
            // Registration order does not affect lookup. Each entry must pair an interface with a
            // proxy whose ISerializerProxy type argument is that same interface, or the cast in
            // GetSerializerProxy fails at run time.
            _serializers.Add(typeof(IScageProject), new ProjectSerializer());

            _serializers.Add(typeof(ScageBusinessLibrary.Options.IProjectInfos), new ProjectInfosSerializer());

            _serializers.Add(typeof(ScageBusinessLibrary.Wall.IWallMaterial), new WallMaterialSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Phasage.IPhasage), new PhasageSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Phasage.IPhaseSource), new PhaseSourceSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Phasage.IFoxtaVariant), new FoxtaVariantSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Phasage.IUlsFoxtaPhaseSourceConfig), new UlsFoxtaPhaseSourceConfigSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Phasage.ISlsFoxtaPhaseSourceConfig), new SlsFoxtaPhaseSourceConfigSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Phasage.IPhase), new PhaseSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Phasage.IEnvelope), new EnvelopeSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Loads.ILoadsSection), new LoadsSectionSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Loads.ICircularLoadsSection), new CircularLoadsSectionSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Loads.ICircularTorsor), new CircularTorsorSerializer());
            
            _serializers.Add(typeof(ScageBusinessLibrary.Results.ISteelSectionsSet), new SteelSectionsSetSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Results.ILoadsSectionResults), new LoadsSectionResultSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Results.Circular.ICircularLoadSectionResult), new CircularLoadsSectionResultSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Results.Circular.ICircularResultsUls), new UlsCircularResultsSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Results.Circular.ICircularResultsSls), new SlsCircularResultsSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Results.Circular.IShearResultsUls), new UlsShearResultsSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Results.Circular.IInteractionDiagramUls), new UlsInteractionDiagramSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Results.Circular.IInteractionDiagramSegment), new InteractionDiagramSegmentSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Results.Circular.IInteractionDiagramSls), new SlsInteractionDiagramSerializer());

            _serializers.Add(typeof(ScageBusinessLibrary.Wall.IConcrete), new ConcreteSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Wall.IConcreteDesignParameters), new ConcreteDesignParametersSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Wall.ISteel), new SteelSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Options.IOptionFile), new OptionFileSerializer());
            _serializers.Add(typeof(IReinforcedConcreteCalculator), new ReinforcedConcreteCalculatorSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.CalcParameters.ICalculationParameters), new CalculationParametersSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.CalcParameters.IRectangularSectionGeometry), new RectangularSectionGeometrySerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.CalcParameters.ICircularSectionGeometry), new CircularSectionGeometrySerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.CircularCage.ICircularLongitudinalBar), new CircularLongitudinalBarSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.CircularCage.ICircularLongitudinalBarWizard), new CircularLongitudinalBarWizardSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Loads.ITorsor), new LoadsSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.CircularCage.IPositionedBarType), new PositionedBarTypeSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Wall.IRectangularDesignParameters), new DesignParametersSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Wall.ICircularDesignParameters), new CircularDesignParametersSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.IScageFile), new ScageFileSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Cases.IScageCase), new ScageScenarioSerializer());

            _serializers.Add(typeof(ScageBusinessLibrary.Module2.IRectangularCage), new ScageRectangularCageSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.CircularCage.ICircularCage), new ScageCircularCageSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Module2.ICageProperties), new CagePropertiesSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.CircularCage.ICircularCageProperties), new CircularCagePropertiesSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Module2.IBarGroupPosition), new ScageBarGroupPositionSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Module2.IRectangularCageElement), new ScageRectangularCageElementSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.CircularCage.ICircularCageElement), new ScageCircularCageElementSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Module2.IRectangularTransversalZone), new ScageRectangularTransversalZoneSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.CircularCage.ICircularTransversalZone), new CircularTransversalZoneSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.CircularCage.IRing), new RingSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Module2.IRectangularLongitudinalBar), new RectangularLongitudinalBarSerializer());

            _serializers.Add(typeof(ScageBusinessLibrary.CalcParameters.ICrackOpeningInputParameters), new CrackOpeningInputParametersSerializer());

            _serializers.Add(typeof(ScageBusinessLibrary.PreliminaryDesign.ICircularPreliminaryDesign), new CircularPreliminaryDesignSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.PreliminaryDesign.ICircularPreliminaryDesignResearchParameters), new CircularPreliminaryDesignResearchParametersSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Loads.ICircularTorsorPreliminaryDesign), new CircularTorsorPreliminaryDesignSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.PreliminaryDesign.IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters), new InteractionDiagramGeneratorCircularPreliminaryDesignResearchParametersSerializer());
            _serializers.Add(typeof(ScageBusinessLibrary.Print.IPrintParameters), new PrintParametersSerializer());
        }

        /// <summary>
        /// Callers must write both type arguments, since TInstanceType cannot be inferred from the
        /// proxy argument alone. ScageRectangularTransversalZoneSerializer, ScageScenarioSerializer
        /// and SlsCircularResultsSerializer throw NotSupportedException from ReadXml, so they
        /// cannot be used here.
        /// </summary>
        public static void DeserializeFromFile<TProxyType, TInstanceType>(this TProxyType proxy, string filename)
                where TProxyType : ISerializerProxy<TInstanceType>
                where TInstanceType : class
        {
            // XmlReader.Create with a path opens the file itself, and the using block closes it
            // even when ReadXml throws.
            using (var wsReader = System.Xml.XmlReader.Create(filename))
            {
                // On ne doit pas être wrapper avec un Adapter (car l'adapter a du pb avec XmlReader.MoveToElement de SOM ....)
                try
                {
                    // MoveToContent skips the XML declaration, comments and whitespace so that
                    // ReadXml starts on the root element.
                    wsReader.MoveToContent();
                    proxy.ReadXml(wsReader);
                }
                catch (System.Xml.XmlException ex)
                {
                    // Only XmlException is logged, with its message and stack trace, and then
                    // rethrown unchanged; any other exception passes through without logging.
                    CommonServiceLocator.ServiceLocator.Current.GetInstance<SydeNo.Logging.ILoggerService>().Error(ex.Message + ": " + ex.StackTrace);
                    throw;
                }
            }
        }

        /// <summary>
        /// Same steps as DeserializeFromFile, but reads from an in-memory string.
        /// </summary>
        public static void DeserializeFromString<TProxyType, TInstanceType>(this TProxyType proxy, string content)
                where TProxyType : ISerializerProxy<TInstanceType>
                where TInstanceType : class
        {
            using (var wsReader = System.Xml.XmlReader.Create(new System.IO.StringReader(content)))
            {
                try
                {
                    // ForProxy pas d'Adapter car l'adapter a du pb avec XmlReader.MoveToElement de SOM ....
                    wsReader.MoveToContent();
                    proxy.ReadXml(wsReader);
                }
                catch (System.Xml.XmlException ex)
                {
                    // Unlike the file variant, the XmlException is logged and swallowed, so the
                    // caller gets no signal and the proxy's Value keeps whatever ReadXml had set
                    // before the error.
                    CommonServiceLocator.ServiceLocator.Current.GetInstance<SydeNo.Logging.ILoggerService>().Error(ex.Message + ": " + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Writes the proxy's Value to the named file; XmlWriter.Create replaces an existing file
        /// of that name.
        /// </summary>
        public static void Serialize<TProxyType, TInstanceType>(this TProxyType proxy, string filename)
                where TProxyType : ISerializerProxy<TInstanceType>
                where TInstanceType : class
        {
            // Entitize writes newline characters in text and attribute values as character
            // references. Multi-line values such as a case description therefore keep their line
            // breaks when read back instead of being normalized to spaces.
            var settings = new System.Xml.XmlWriterSettings { Indent = true, IndentChars = "    ", NewLineHandling = System.Xml.NewLineHandling.Entitize };
            using (var writer = System.Xml.XmlWriter.Create(filename, settings))
            {
                // The writer is handed over with no element open, so the proxy must write the root
                // element itself. Proxies such as ScageScenarioSerializer begin with
                // WriteAttributeString and need an open element, so they are reached through a
                // parent proxy, not passed here.
                proxy.WriteXml(writer);
            }
        }

        /// <summary>
        /// Lookup uses typeof(T), the static type at the call site, not the runtime type. Calling
        /// it on a variable typed as a concrete class throws KeyNotFoundException with that class's
        /// name, so callers must hold interface-typed references.
        /// </summary>
        public static ISerializerProxy<T> GetSerializerProxy<T>(this T toSerialize)
            where T : class
        {
            if (!_serializers.Keys.Contains(typeof(T)))
                throw new KeyNotFoundException(typeof(T).Name);
            // The same instance is returned on every call for T and its Value is overwritten, so a
            // proxy must be finished with before another object of the same type requests one.
            // Objects of other types get separate instances and do not interfere.
            var proxy = (ISerializerProxy<T>)_serializers[typeof(T)];
            proxy.Value = toSerialize;
            return proxy;
        }
    }
}
