/*
 * Builds the Unity dependency-injection container for the application and publishes it through the
 * CommonServiceLocator, so that code anywhere can resolve business objects, providers, drawing
 * services and view models by interface. BootstrapInitialize must run before MainViewModel or any
 * other ServiceLocator.Current lookup. It picks the logger and licence implementations from the
 * forTesting flag, registers shared providers as one instance per container and most other types
 * as transient, and installs the locator as its final step. MainViewModel reaches the container
 * only through that locator and never holds it directly.
 */
using System;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Cases;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Print;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Circular;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.ViewModel;
using ViewModels.ViewModel.About;
using ViewModels.ViewModel.Calculator;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Calculator.Circular;
using ViewModels.ViewModel.Calculator.Rectangular;
using ViewModels.ViewModel.CalculationDetails;
using ViewModels.ViewModel.Cage;
using ViewModels.ViewModel.CircularCage;
using ViewModels.ViewModel.CircularPreliminaryDesign;
using ViewModels.ViewModel.CircularPreliminaryDesignInteractionDiagramGenerator;
using ViewModels.ViewModel.CircularSteelSections;
using ViewModels.ViewModel.Home;
using ViewModels.ViewModel.Listing.CircularCage;
using ViewModels.ViewModel.Listing.RectangularCage;
using ViewModels.ViewModel.Materials;
using ViewModels.ViewModel.PhasesEnvelopes;
using ViewModels.ViewModel.Print;
using ViewModels.ViewModel.Project;
using ViewModels.ViewModel.Properties;
using ViewModels.ViewModel.Results;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using ViewModels.ViewModel.SlsChecks;
using ViewModels.ViewModel.SteelSectionsViewModel;
using ViewModels.ViewModel.UlsChecks;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.Licence;
using SydeNo.Logging;
using Unity;
using Unity.Lifetime;
using Unity.ServiceLocation;
using UnitsNet;
using ViewModels.Shared;
using Providers.Excel;
using Providers.DrawingService;
using Providers.DrawingService.ElevationView;
using Providers;
using Providers.Calculation;
using Providers.Module2;

namespace Bootstrap
{
    /// <summary>
    /// Static entry point with no state of its own: the container exists only as a local in
    /// BootstrapInitialize and stays reachable afterwards only through the locator delegate
    /// installed there.
    /// </summary>
    public static class Bootstrap
    {

        /// <summary>
        /// Resolves through ServiceLocator.Current on every read. Because IMainViewModel is
        /// registered without a lifetime manager, Unity builds a new MainViewModel each time this
        /// property is read, so callers that need one shared instance should read it once and keep
        /// the reference. Reading it before BootstrapInitialize has set a locator provider fails
        /// inside CommonServiceLocator.
        /// </summary>
        public static IMainViewModel MainViewModel
        {
            get { return ServiceLocator.Current.GetInstance<IMainViewModel>(); }
        }

        /// <summary>
        /// Déclaration du composant (conteneur) Unity et des liens avec les différentes interfaces (injection de dépendance)
        /// </summary>
        public static void BootstrapInitialize(bool forTesting)
        {
            // Create the UnityContainer.
            var unityContainer = new UnityContainer();

            // The flag changes only the default logger and licence provider. Every other
            // registration below is identical in both modes, so tests exercise the same business
            // objects and view models as the application.
            if (forTesting)
            {
                // ContainerControlledLifetimeManager makes the container create one instance on
                // first resolve and return that same instance for every later resolve within this
                // container.
                unityContainer.RegisterType<ILoggerService, DesignLoggerService>(new ContainerControlledLifetimeManager());
                unityContainer.RegisterType<ILicenceProvider, FakeLicenceProvider>(new ContainerControlledLifetimeManager());
            }
            else
            {
                // InjectionConstructor("scage") makes Unity call the LoggerService constructor
                // whose single parameter accepts the string and pass "scage" to it, instead of
                // letting Unity pick a constructor and resolve its arguments.
                unityContainer.RegisterType<ILoggerService, LoggerService>(new ContainerControlledLifetimeManager(), new Unity.Injection.InjectionConstructor("scage"));
                unityContainer.RegisterType<ILicenceProvider, Providers.Licensing.LicenceProvider>(new ContainerControlledLifetimeManager());
            }

            // The calculation provider, the messenger and the options file are container-wide
            // singletons. Every view model that resolves IMessenger gets the same Messenger, so a
            // message sent by one reaches recipients registered by another. A second messenger
            // instance would silently split those channels.
            unityContainer.RegisterType<IScageCalculationProvider, Providers.Calculation.ScageCalculationProvider>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<IMessenger, Messenger>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<IOptionFile, Providers.Options.ScageOptions>(new ContainerControlledLifetimeManager());

            // The Excel-backed bar type and folding providers are singletons, so whatever each one
            // loads or holds is shared by all consumers for the life of the container.
            unityContainer.RegisterType<IBarTypeProvider, ExcelBarTypeProvider>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<ICrossTieFoldingProvider, ExcelCrossTieFoldingProvider>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<IHoopFoldingProvider, ExcelHoopFoldingProvider>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<IStirrupFoldingProvider, ExcelStirrupFoldingProvider>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<IRingFoldingProvider, ExcelRingFoldingProvider>(new ContainerControlledLifetimeManager());
            // These two Excel preliminary-design providers have no lifetime manager, so each
            // resolve builds a fresh instance and no state carries over between callers.
            unityContainer.RegisterType<IExcelPreliminaryDesignTorsorProvider, ExcelPreliminaryDesignTorsorProvider>();
            unityContainer.RegisterType<IExcelPreliminaryDesignSynthesisTableProvider, ExcelPreliminaryDesignSynthesisTableProvider>();

            // Drawing services are keyed by the string form of an EnumSectionZone value, so
            // callers must resolve them with that same string, such as
            // CurrentElement.ToString(). Renaming an enum member changes the key, and lookups
            // that use the old name then fail.
            unityContainer.RegisterType<IDrawingService<IRectangularCageElement, IScageProject>,
                                     CurrentElementScageDrawingService>(EnumSectionZone.CurrentElement.ToString());

            unityContainer.RegisterType<IDrawingService<IRectangularTransversalZone, IScageProject>,
                CurrentRectangularTransversalZoneScageDrawingService>(EnumSectionZone.CurrentTransversalZone.ToString());

            unityContainer.RegisterType<IDrawingService<IRectangularLongitudinalBar, IScageProject>,
                CurrentRectangularLongitudinalBarScageDrawingService>(EnumSectionZone.CurrentLongitudinalBar.ToString());

            unityContainer.RegisterType<IDrawingService<Tuple<IRectangularCage, Length>, IScageProject>,
                                            PersonnalizedLevelScageDrawingService>(
                                            EnumSectionZone.PersonnalizedLevel.ToString());

            // This unnamed registration is the default for IDrawingService<IRectangularCage,
            // IScageProject>, so resolving that interface without a name yields the elevation
            // view. Each closed generic form of IDrawingService is a separate service type, so the
            // named keys above do not collide with this one or with each other.
            unityContainer.RegisterType<IDrawingService<IRectangularCage, IScageProject>,
                                        ElevationViewDrawingService>();

            // The circular cage has only this default, unnamed drawing service. Any lookup by an
            // EnumSectionZone name for ICircularCage finds no registration.
            unityContainer.RegisterType<IDrawingService<ICircularCage, IScageProject>, CircularElevationViewDrawingService>();

            // The graph-with-table view model is transient, so each screen that resolves it gets
            // an independent instance.
            unityContainer.RegisterType<IGraphWithTableViewModel, GraphWithTableViewModel>();

            // This named registration adds a second ILicenceProvider without replacing the default
            // one chosen above. A plain resolve of ILicenceProvider still returns the default, and
            // this fake provider is returned only when "Design" is passed as the name.
            unityContainer.RegisterType<ILicenceProvider, FakeLicenceProvider>("Design", new ContainerControlledLifetimeManager());


            // The domain and calculation types from here on are registered without a lifetime
            // manager, so every resolve constructs a new object. Code that needs to share a phase,
            // torsor or material must pass the instance along rather than resolve it again.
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

            // The calculator is transient, so any state it builds during a calculation stays with
            // the instance the caller resolved.
            unityContainer.RegisterType<IReinforcedConcreteCalculator, ReinforcedConcreteCalculator>();
            // IPhasage is mapped here and again further down to the same Phasage type. Unity keeps
            // the last registration for a type and name pair, so the result is a single transient
            // mapping.
            unityContainer.RegisterType<IPhasage, Phasage>();


            // Project, case, file and print parameter types are transient. Each resolve of
            // IScageProject yields a fresh ScageProject, so an open project is identified by the
            // reference its holders keep, not by the container.
            unityContainer.RegisterType<IProjectInfos, ProjectInfos>();
            unityContainer.RegisterType<IScageProject, ScageProject>();
            unityContainer.RegisterType<IScageCase, ScageCase>();
            unityContainer.RegisterType<ICaseManager, CaseManager>();
            unityContainer.RegisterType<IPhasage, Phasage>();
            unityContainer.RegisterType<IScageFile, ScageFile>();
            unityContainer.RegisterType<IPrintParameters, PrintParameters>();
            unityContainer.RegisterType<IRectangularPrintParameters, RectangularPrintParameters>();
            unityContainer.RegisterType<ICircularPrintParameters, CircularPrintParameters>();
            unityContainer.RegisterType<ICircularPreliminaryDesignPrintParameters, CircularPreliminaryDesignPrintParameters>();

            // Rectangular cage model types. All are transient, so each resolve produces a new,
            // separate cage object.
            unityContainer.RegisterType<IBarGroupPosition, BarGroupPosition>();
            unityContainer.RegisterType<IRectangularCage, RectangularCage>();
            unityContainer.RegisterType<IRectangularCageElement, RectangularCageElement>();

            // Circular cage model types, also transient. The wizard type resolves to a new wizard
            // each time it is opened.
            unityContainer.RegisterType<ICircularCage, CircularCage>();
            unityContainer.RegisterType<ICircularCageElement, CircularCageElement>();
            unityContainer.RegisterType<ICircularTransversalZone, CircularTransversalZone>();
            unityContainer.RegisterType<ICircularLongitudinalBar, CircularLongitudinalBar>();
            unityContainer.RegisterType<ICircularLongitudinalBarWizard, CircularLongitudinalBarWizard>();

            // Preliminary-design models and their search and result view models are registered
            // together, so a tab view model resolving these interfaces receives new parameter and
            // result objects on each resolve.
            unityContainer.RegisterType<ICircularPreliminaryDesign, CircularPreliminaryDesign>();
            unityContainer.RegisterType<ICircularPreliminaryDesignResearchParameters, CircularPreliminaryDesignResearchParameters>();
            // The pile preliminary-design and interaction-diagram-generator variants each have
            // their own research-parameter, search and result interfaces, so the two flows never
            // share an instance through the container.
            unityContainer.RegisterType<IPilePreliminaryDesignSearchParametersViewModel, PilePreliminaryDesignSearchParametersViewModel>();
            unityContainer.RegisterType<IPilePreliminaryDesignResultViewModel, PilePreliminaryDesignResultViewModel>();
            unityContainer.RegisterType<IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters, InteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters>();
            unityContainer.RegisterType<IInteractionDiagramGeneratorPreliminaryDesignSearchParametersViewModel, InteractionDiagramGeneratorPreliminaryDesignSearchParametersViewModel>();
            unityContainer.RegisterType<IInteractionDiagramGeneratorPreliminaryDesignResultViewModel, InteractionDiagramGeneratorPreliminaryDesignResultViewModel>();
            unityContainer.RegisterType<ICircularTorsorPreliminaryDesign, CircularTorsorPreliminaryDesign>();
            unityContainer.RegisterType<IDiameter, Diameter>();
            // The graphical picker view model is transient like the other view models, so each
            // picker that resolves it starts with its own state.
            unityContainer.RegisterType<IGraphicalPickerViewModel, GraphicalPickerViewModel>();

            // All view models from here down are transient. A view model that is resolved in two
            // places produces two separate instances, so any state they must share has to flow
            // through the singleton messenger or providers.
            unityContainer.RegisterType<IAsideDrawRenderer, AsideDrawRenderer>();
            unityContainer.RegisterType<IConcreteCalcDetailedResultsViewModel, ConcreteCalcDetailedResultsViewModel>();
            unityContainer.RegisterType<IPartialFactorCalculatorViewModel, PartialFactorCalculatorViewModel>();
            unityContainer.RegisterType<IPartialFactorMaterialsViewModel, PartialFactorMaterialsViewModel>();
            unityContainer.RegisterType<IAboutViewModel, AboutViewModel>();
            unityContainer.RegisterType<ICalculatorRectangularDesignViewModel, CalculatorRectangularDesignViewModel>();
            unityContainer.RegisterType<ICalculatorCircularDesignViewModel, CalculatorCircularDesignViewModel>();
            unityContainer.RegisterType<ICalculationDetailsDesignViewModel, CalculationDetailsDesignViewModel>();
            unityContainer.RegisterType<IGeometryEditorCalculatorViewModel, GeometryEditorCalculatorViewModel>();
            unityContainer.RegisterType<IConcreteEditorMaterialsViewModel, ConcreteEditorMaterialsViewModel>();
            unityContainer.RegisterType<IConcreteEditorCalculatorViewModel, ConcreteEditorCalculatorViewModel>();
            unityContainer.RegisterType<IStandardAnnexCalculatorViewModel, StandardAnnexCalculatorViewModel>();
            unityContainer.RegisterType<IStandardAnnexMaterialsViewModel, StandardAnnexMaterialsViewModel>();
            unityContainer.RegisterType<ISteelEditorMaterialsViewModel, SteelEditorMaterialsViewModel>();
            unityContainer.RegisterType<ISteelEditorCalculatorViewModel, SteelEditorCalculatorViewModel>();
            unityContainer.RegisterType<IEnvelopeSelectionHandlerViewModel, EnvelopeSelectionHandlerViewModel>();
            unityContainer.RegisterType<ICircularSteelSectionsTabViewModel, CircularSteelSectionsTabViewModel>();
            unityContainer.RegisterType<ICircularCageEditorViewModel, CircularCageEditorViewModel>();
            unityContainer.RegisterType<IPilePreliminaryDesignTabViewModel, PilePreliminaryDesignTabViewModel>();
            unityContainer.RegisterType<IInteractionDiagramGeneratorPreliminaryDesignTabViewModel, InteractionDiagramGeneratorPreliminaryDesignTabViewModel>();
            unityContainer.RegisterType<IPhasesViewModel, PhasesViewModel>();
            unityContainer.RegisterType<IPhasageParametersViewModel, PhasageParametersViewModel>();
            unityContainer.RegisterType<IPhaseSourceCreationWizardViewModel, PhaseSourceCreationWizardViewModel>();
            unityContainer.RegisterType<IPhasesEnvelopesViewModel, PhasesEnvelopesViewModel>();
            unityContainer.RegisterType<ISteelSectionsTabViewModel, SteelSectionsTabViewModel>();
            unityContainer.RegisterType<IPropertiesEditorViewModel, PropertiesEditorViewModel>();
            unityContainer.RegisterType<IMaterialsViewModel, MaterialsViewModel>();
            unityContainer.RegisterType<IStressesCurvesViewModel, StressesCurvesViewModel>();
            unityContainer.RegisterType<ICalculatorDesignGraphCardViewModel, CalculatorDesignGraphCardViewModel>();
            unityContainer.RegisterType<ICalculationDetailsDesignGraphCardViewModel, CalculationDetailsDesignGraphCardViewModel>();
            unityContainer.RegisterType<IConcreteCalculatorViewModel, ConcreteCalculatorViewModel>();
            unityContainer.RegisterType<IFooterViewModel, FooterViewModel>();
            unityContainer.RegisterType<ICaseManagerViewModel, CaseManagerViewModel>();
            unityContainer.RegisterType<ICalculationDetailsViewModel, CalculationDetailsViewModel>();
            unityContainer.RegisterType<IPrintWizardViewModel, PrintWizardViewModel>();
            unityContainer.RegisterType<IProjectViewModel, ProjectViewModel>();
            unityContainer.RegisterType<IWelcomeViewModel, WelcomeViewModel>();
            unityContainer.RegisterType<IKeysLicencesInformationWizardViewModel, KeysLicencesInformationWizardViewModel>();
            unityContainer.RegisterType<IHelpViewModel, HelpViewModel>();
            unityContainer.RegisterType<ICageResultViewModel, CageResultViewModel>();
            unityContainer.RegisterType<ICageElementEditorViewModel, CageElementEditorViewModel>();
            unityContainer.RegisterType<ICageEditorViewModel, CageEditorViewModel>();
            unityContainer.RegisterType<ICageChecksViewModel, CageChecksViewModel>();
            unityContainer.RegisterType<ICageUlsChecksViewModel, CageUlsChecksViewModel>();
            unityContainer.RegisterType<IModule2EditorViewModel, Module2EditorViewModel>();
            unityContainer.RegisterType<IModule2ChecksViewModel, Module2ChecksViewModel>();
            unityContainer.RegisterType<IModule2UlsChecksViewModel, Module2UlsChecksViewModel>();
            unityContainer.RegisterType<IModule2ListingViewModel, Module2ListingViewModel>();
            unityContainer.RegisterType<ICircularCageListingViewModel, CircularCageListingViewModel>();
            // Registered last, but order does not matter to Unity here, because dependencies are
            // looked up when an object is resolved, not when it is registered. The main view model
            // can therefore depend on any of the interfaces above.
            unityContainer.RegisterType<IMainViewModel, MainViewModel>();


            // Create the ServiceLocator.
            var locator = new UnityServiceLocator(unityContainer);
            // Installing the provider is the final step, so the locator is published only after
            // every registration exists. Calling BootstrapInitialize again builds a new container
            // and replaces this provider, and singletons from the earlier container are not
            // carried over.
            ServiceLocator.SetLocatorProvider(() => locator);
        }
    }
}
