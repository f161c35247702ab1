/*
 * Builds one Unity container for the provider tests and sets it as the process-wide service
 * locator that the tests reach through ServiceLocator.Current. Providers are registered as one
 * instance per container, and model types as a new instance on each resolve. xUnit creates the
 * fixture once for every test class marked with the "Providers" collection, so those classes share
 * the container and the provider state inside it. When the collection ends, Dispose uses
 * reflection to reach the kernel server process held by the calculation provider, and kills it if
 * it is still running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using CommonServiceLocator;
using Providers.Calculation;
using Providers.Module2;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Cases;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Print;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using SydeNo.Licence;
using SydeNo.Logging;
using Unity;
using Unity.Lifetime;
using Xunit;

// The service locator is one for the whole process, set by this fixture and the kernel one: the test collections run one
// after the other so that neither replaces it while the other's tests run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Main.Tests.Providers
{
    /// <summary>
    /// The Unity container as Bootstrap.BootstrapInitialize fills it for the providers and the model (the view models
    /// left out), set as the service locator. The kernel process the calculation provider started is stopped when the
    /// tests are done.
    /// </summary>
    public class ProvidersFixture : IDisposable
    {
        public ProvidersFixture()
        {
            var unityContainer = new UnityContainer();
            // The logger is registered as a ready-made instance, so every resolve returns this
            // same object, created with the name "ProvidersTests".
            unityContainer.RegisterInstance<ILoggerService>(new LoggerService("ProvidersTests"));
            // ContainerControlledLifetimeManager makes the container create the licence provider
            // on its first resolve and return that same object afterwards. The other providers
            // below are registered the same way, so their loaded data and state are shared by all
            // the tests.
            unityContainer.RegisterType<ILicenceProvider, global::Providers.Licensing.LicenceProvider>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<IScageCalculationProvider, ScageCalculationProvider>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<IOptionFile, global::Providers.Options.ScageOptions>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<IBarTypeProvider, ExcelBarTypeProvider>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<ICrossTieFoldingProvider, ExcelCrossTieFoldingProvider>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<IHoopFoldingProvider, ExcelHoopFoldingProvider>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<IStirrupFoldingProvider, ExcelStirrupFoldingProvider>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<IRingFoldingProvider, ExcelRingFoldingProvider>(new ContainerControlledLifetimeManager());

            // Without a lifetime manager Unity builds a new object on every resolve. The tests
            // depend on this: each GetInstance<IScageFile>() call gives a separate file, and each
            // GetInstance<IPhase>() call gives a separate phase.
            unityContainer.RegisterType<IEnvelope, Envelope>();
            unityContainer.RegisterType<IPhase, Phase>();
            unityContainer.RegisterType<IPhaseSource, PhaseSource>();
            unityContainer.RegisterType<ISteelPositions, SteelPositions>();
            unityContainer.RegisterType<ISteel, Steel>();
            unityContainer.RegisterType<IConcrete, Concrete>();
            unityContainer.RegisterType<IConcreteDesignParameters, ConcreteDesignParameters>();
            unityContainer.RegisterType<IWallMaterial, WallMaterial>();
            unityContainer.RegisterType<ITorsor, Torsor>();
            unityContainer.RegisterType<ILoadsSection, LoadsSection>();
            unityContainer.RegisterType<ICircularLoadsSection, CircularLoadsSection>();
            unityContainer.RegisterType<ISigmaSlsZone, SigmaSlsZone>();
            unityContainer.RegisterType<ILoadsSectionResults, LoadsSectionResults>();
            unityContainer.RegisterType<ICircularLoadSectionResult, CircularLoadSectionResult>();
            unityContainer.RegisterType<IInteractionDiagramSegment, InteractionDiagramSegment>();
            unityContainer.RegisterType<IResistantResultantTorsor, ResistantResultantTorsor>();
            unityContainer.RegisterType<ICrackOpeningInputParameters, CrackOpeningInputParameters>();
            unityContainer.RegisterType<IRectangularDesignParameters, RectangularDesignParameters>();
            unityContainer.RegisterType<ICircularDesignParameters, CircularDesignParameters>();
            unityContainer.RegisterType<IRectangularSectionGeometry, RectangularSectionGeometry>();
            unityContainer.RegisterType<ICircularSectionGeometry, CircularSectionGeometry>();
            unityContainer.RegisterType<ICalculationParameters, CalculationParameters>();
            unityContainer.RegisterType<IReinforcedConcreteCalculator, ReinforcedConcreteCalculator>();
            unityContainer.RegisterType<IPhasage, Phasage>();
            unityContainer.RegisterType<IProjectInfos, ProjectInfos>();
            unityContainer.RegisterType<IScageProject, ScageProject>();
            unityContainer.RegisterType<IScageCase, ScageCase>();
            unityContainer.RegisterType<ICaseManager, CaseManager>();
            unityContainer.RegisterType<IScageFile, ScageFile>();
            unityContainer.RegisterType<IPrintParameters, PrintParameters>();
            unityContainer.RegisterType<IRectangularPrintParameters, RectangularPrintParameters>();
            unityContainer.RegisterType<ICircularPrintParameters, CircularPrintParameters>();
            unityContainer.RegisterType<ICircularPreliminaryDesignPrintParameters, CircularPreliminaryDesignPrintParameters>();
            unityContainer.RegisterType<IBarGroupPosition, BarGroupPosition>();
            unityContainer.RegisterType<IRectangularCage, RectangularCage>();
            unityContainer.RegisterType<IRectangularCageElement, RectangularCageElement>();
            unityContainer.RegisterType<ICircularCage, CircularCage>();
            unityContainer.RegisterType<ICircularCageElement, CircularCageElement>();
            unityContainer.RegisterType<ICircularTransversalZone, CircularTransversalZone>();
            unityContainer.RegisterType<ICircularLongitudinalBar, CircularLongitudinalBar>();
            unityContainer.RegisterType<ICircularLongitudinalBarWizard, CircularLongitudinalBarWizard>();
            unityContainer.RegisterType<ICircularPreliminaryDesign, CircularPreliminaryDesign>();
            unityContainer.RegisterType<ICircularPreliminaryDesignResearchParameters, CircularPreliminaryDesignResearchParameters>();
            unityContainer.RegisterType<IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters, InteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters>();
            unityContainer.RegisterType<ICircularTorsorPreliminaryDesign, CircularTorsorPreliminaryDesign>();
            unityContainer.RegisterType<IDiameter, Diameter>();

            // The container is also kept on the fixture so that tests can resolve through it
            // directly, without going through the locator.
            Container = unityContainer;
            // SetLocatorProvider stores a factory, not a locator. Each read of
            // ServiceLocator.Current builds a new UnityLocator, but every one wraps this same
            // container, so the registrations and singletons stay shared.
            ServiceLocator.SetLocatorProvider(() => new UnityLocator(unityContainer));
        }

        /// <summary>
        /// The container filled by the constructor, exposed for tests that take the fixture.
        /// </summary>
        public IUnityContainer Container { get; }

        /// <summary>
        /// xUnit calls this once, after the last test of the "Providers" collection, because the
        /// fixture is shared through ICollectionFixture.
        /// </summary>
        public void Dispose()
        {
            // The kernel caller is a private static field of ScageCalculationProvider, so GetValue
            // takes null as its target. The server process is then a private instance field on
            // that caller.
            var caller = typeof(ScageCalculationProvider).GetField("_kernelCaller", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var process = (Process)caller.GetType().GetField("_kernelServer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(caller);
            // The process is null if no test started a calculation, and it may already have
            // exited; in both cases nothing is killed.
            if (process != null && !process.HasExited)
            {
                process.Kill();
            }
        }

        /// <summary>
        /// Adapts the Unity container to CommonServiceLocator. The base class provides the public
        /// GetInstance and GetAllInstances overloads and forwards them to the two methods below.
        /// </summary>
        private class UnityLocator : ServiceLocatorImplBase
        {
            private readonly IUnityContainer _container;

            public UnityLocator(IUnityContainer container) => _container = container;

            /// <summary>
            /// The base class passes a null key for unnamed requests, which selects the default
            /// registration.
            /// </summary>
            protected override object DoGetInstance(Type serviceType, string key) => _container.Resolve(serviceType, key);

            /// <summary>
            /// ResolveAll returns what the container resolves for every registration of the type.
            /// </summary>
            protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => _container.ResolveAll(serviceType);
        }
    }

    /// <summary>
    /// The name must match the [Collection("Providers")] attribute on the test classes.
    /// ICollectionFixture makes xUnit build one ProvidersFixture for all of them, and pass it to
    /// any constructor that asks for it.
    /// </summary>
    [CollectionDefinition("Providers")]
    public class ProvidersCollection : ICollectionFixture<ProvidersFixture>
    {
    }
}
