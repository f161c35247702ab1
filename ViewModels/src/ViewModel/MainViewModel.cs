/*
 * Acts as the shell view model of a WPF application. It holds the current project document in
 * _context, a fixed set of injected page view models, and the page currently shown. The Show*,
 * Enable* and *Icon properties work out tab visibility, enablement and icon paths each time they
 * are read, by building validators over the current case's project; RaiseAllPropertyChanged pushes
 * them all to the bindings. Messenger handlers mark the project dirty, set per-module HasChanged
 * flags and may start a background calculation whose results are reloaded on the dispatcher. New,
 * open and case-change paths replace or reuse _context, hand it to every page through
 * InitViewModels, then switch pages through the CurrentViewModel setter, which checks the licence.
 */
using CommonServiceLocator;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using Microsoft.Win32;

using Providers;
using Providers.Calculation;
using Providers.Files;
using Providers.Validation.ModelValidation;
using Providers.Validation.ModelValidation.Cage;
using Providers.Validation.ModelValidation.CircularCage;
using Providers.Validation.ModelValidation.CircularPreliminaryDesign;

using Resources;

using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Cases;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.PreliminaryDesign;

using System;
using System.Collections.ObjectModel;
using System.Windows;
using Unity;
using SydeNo.Licence;
using SydeNo.Localisation;
using System.Reflection;
using System.Windows.Input;

using Application = System.Windows.Application;
using ViewModels.ViewModel.CircularSteelSections;
using ViewModels.ViewModel.CircularPreliminaryDesignInteractionDiagramGenerator;
using Task = System.Threading.Tasks.Task;
using SydeNo.ViewModels;
using System.IO;
using ViewModels.Messages;
using System.Linq;
using ViewModels.ViewModel.Shared;
using SydeNo.Logging;
using SydeNo.Validation;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using ViewModels.ViewModel.Calculator;
using System.Globalization;
using ViewModels.ViewModel.CalculationDetails;
using ViewModels.ViewModel.About;
using ViewModels.ViewModel.Cage;
using ViewModels.ViewModel.CircularPreliminaryDesign;
using ViewModels.ViewModel.Home;
using ViewModels.ViewModel.Listing.CircularCage;
using ViewModels.ViewModel.Listing.RectangularCage;
using ViewModels.ViewModel.Materials;
using ViewModels.ViewModel.PhasesEnvelopes;
using ViewModels.ViewModel.Print;
using ViewModels.ViewModel.Project;
using ViewModels.ViewModel.SlsChecks;
using ViewModels.ViewModel.UlsChecks;
using WPFLocalizeExtension.Engine;

namespace ViewModels.ViewModel
{
    /// <summary>
    /// Each page switch goes through CurrentViewModel, whose setter checks the licence, moves
    /// messaging and ZIndex from the old page to the new one, and pushes the change through
    /// StackUndo.
    /// </summary>
    public class MainViewModel : UndoableDataVm<IScageFile>, IMainViewModel
    {
        /// <summary>
        /// Backing field of CurrentViewModel. Write it only through the property, so that messaging
        /// connection, ZIndex and the undo stack stay in step with the page shown.
        /// </summary>
        private IUndoableDataVm<IScageFile> _currentViewModel;
        /// <summary>
        /// Set true just before a calculation task starts and false inside the task once the
        /// calculation call returns. While it is true, Refresh stops after re-raising properties,
        /// so a refresh cannot stack a second calculation on the running one.
        /// </summary>
        private bool _isCalculating;
        private int _currentSelectedPageIndex;
        /// <summary>
        /// True from the end of the constructor until the next real page change. MenuVisibility
        /// collapses the menu only while this is true and the welcome page is shown.
        /// </summary>
        private bool _firstTime;
        /// <summary>
        /// Backing field of the dirty flag. Always set it through ProjectHasChanged, so the save
        /// commands re-evaluate whether they can run.
        /// </summary>
        private bool _projectHasChanged;

        /// <summary>
        /// Yields null when the context, the case manager or the current case is missing. Most
        /// getters below dereference it without a check, so they need a loaded case.
        /// </summary>
        private IScageProject CurrentProject => _context?.ProjectCaseManager?.CurrentCase?.ScageProject;

        /// <summary>
        /// True when at least one envelope has one or more phases. For example, envelopes A with 0
        /// phases and B with 2 phases give true. A null Phasage or Envelopes makes the lifted
        /// comparison null &gt; 0 false, so the result is false. The loop keeps checking after the
        /// first match, which does not change the result.
        /// </summary>
        public bool HasEnvelopes
        {
            get
            {
                var result = false;
                if (CurrentProject.Phasage?.Envelopes?.Count > 0)
                {
                    foreach (var env in CurrentProject.Phasage.Envelopes)
                    {
                        if (CurrentProject.Phasage.GetPhasesForEnvelope(env).Count > 0)
                        {
                            result = true;
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// False only when the section is not rectangular and the project is not a detailed design.
        /// Rectangular sections show the tab for any project type.
        /// </summary>
        public bool ShowSteelSectionsTab => CurrentProject.CalculationParameters.SectionType == WallSectionType.Rectangular || CurrentProject.CalculationParameters.ProjectType == ProjectType.DetailedDesign;

        /// <summary>
        /// Requires at least one envelope with phases. Then a rectangular section with unit-length
        /// work width and a valid thickness is enough on its own. In every other case both the
        /// rectangular and the circular geometry validators must pass, whatever the section type.
        /// </summary>
        public bool EnableSteelSectionsTab
        {
            get
            {
                if (!HasEnvelopes)
                {
                    return false;
                }
                // The validators are built anew on each read, so every binding evaluation
                // revalidates the current geometry. Both are built even when only one section type
                // is in use.
                var vrs = new ValidatableRectangularSectionGeometry(CurrentProject.CalculationParameters, CurrentProject.CalculationParameters.RectangularSectionGeometry, _context.ProjectInfos);
                var vcs = new ValidatableCircularSectionGeometry(CurrentProject.CalculationParameters, CurrentProject.CalculationParameters.CircularSectionGeometry, _context.ProjectInfos);
                var rectangleSectionValidation = vrs.Validate() && vcs.Validate();
                // Takes precedence over rectangleSectionValidation. Example: rectangular, unit
                // length, thickness valid but circular geometry invalid gives true here, while the
                // fallback would give false.
                if (_context.ProjectCaseManager.CurrentCase.ScageProject.CalculationParameters.SectionType == WallSectionType.Rectangular
                    && _context.ProjectCaseManager.CurrentCase.ScageProject.WorkWidth == EnumWorkWidth.UnitLength
                    && vrs.Thickness.IsValid)
                {
                    return true;
                }

                return rectangleSectionValidation;
            }
        }


        /// <summary>
        /// Both conditions must hold: circular section and preliminary design. Shares its rule with
        /// ShowInteractionDiagramGeneratorPreliminaryDesignTab.
        /// </summary>
        public bool ShowPilePreliminaryDesignTab => CurrentProject.CalculationParameters.SectionType == WallSectionType.Circular && CurrentProject.CalculationParameters.ProjectType == ProjectType.PreliminaryDesign;

        public bool EnablePilePreliminaryDesignTab => true;

        public bool ShowInteractionDiagramGeneratorPreliminaryDesignTab => CurrentProject.CalculationParameters.SectionType == WallSectionType.Circular && CurrentProject.CalculationParameters.ProjectType == ProjectType.PreliminaryDesign;

        public bool EnableInteractionDiagramGeneratorPreliminaryDesignTab => true;

        /// <summary>
        /// Depends only on the section type. Enablement is handled separately by
        /// EnableCalculationDetailsTab.
        /// </summary>
        public bool ShowCalculationDetailsTab => CurrentProject.CalculationParameters.SectionType == WallSectionType.Rectangular;

        /// <summary>
        /// Starts from EnableSteelSectionsTab, then ANDs in the phasage validation and one
        /// validation per envelope. Because &amp;= does not short-circuit, every validator runs
        /// even after the result is already false.
        /// </summary>
        public bool EnableCalculationDetailsTab
        {
            get
            {
                var result = EnableSteelSectionsTab;
                var valPhasage = new ValidatablePhasage(_context.ProjectCaseManager.CurrentCase.ScageProject.Phasage, _context.ProjectCaseManager.CurrentCase.ScageProject.CalculationParameters, true);
                result &= valPhasage.Validate();
                // Iterates Envelopes without the null guard used in HasEnvelopes, so a null
                // envelope list here throws.
                foreach (var env in _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.Envelopes)
                {
                    var valEnv = new ValidatableEnvelope(env, true);
                    result &= valEnv.Validate();
                }
                return result;
            }
        }

        /// <summary>
        /// The cage validator is constructed on every read. Its Validate runs only when
        /// EnableCageInputTab is true, because &amp;&amp; short-circuits.
        /// </summary>
        public bool EnableCageTabs
        {
            get
            {
                var valCage = new ValidatableRectangularCage(_context.ProjectCaseManager.CurrentCase.ScageProject.Cage, _context.ProjectCaseManager.CurrentCase.ScageProject, _context.ProjectInfos);
                return EnableCageInputTab && valCage.Validate();
            }
        }

        /// <summary>
        /// ShowModule2 repeats the rectangular test, so the rectangular branch always yields true.
        /// The other branch shows the tab only for detailed designs.
        /// </summary>
        public bool ShowListingTab
        {
            get
            {
                if (CurrentProject.CalculationParameters.SectionType == WallSectionType.Rectangular)
                {
                    return ShowModule2;
                }
                else
                {
                    return CurrentProject.CalculationParameters.ProjectType == ProjectType.DetailedDesign;
                }
            }
        }

        /// <summary>
        /// Rectangular sections need the full cage chain (steel sections, phasage, material and
        /// cage valid). Other section types need only the steel sections condition.
        /// </summary>
        public bool EnableListingTab
        {
            get
            {
                if (CurrentProject.CalculationParameters.SectionType == WallSectionType.Rectangular)
                {
                    return EnableCageTabs;
                }
                else
                {
                    return EnableSteelSectionsTab;
                }
            }
        }


        /// <summary>
        /// ShowModule2 is the same rectangular test, so this equals a plain check for a rectangular
        /// section.
        /// </summary>
        public bool ShowELSCheck => CurrentProject.CalculationParameters.SectionType == WallSectionType.Rectangular && ShowModule2;

        /// <summary>
        /// Uses the same rule as EnableListingTab. Change both together if either changes.
        /// </summary>
        public bool EnableELSCheck
        {
            get
            {
                if (CurrentProject.CalculationParameters.SectionType == WallSectionType.Rectangular)
                {
                    return EnableCageTabs;
                }
                else
                {
                    return EnableSteelSectionsTab;
                }
            }
        }

        /// <summary>
        /// Forms a chain of conditions: EnableCageTabs implies this, this implies
        /// EnableSteelSectionsTab, and that implies HasEnvelopes. Here it adds a phasage validation
        /// and a wall material validation on top of the steel sections rule.
        /// </summary>
        public bool EnableCageInputTab
        {
            get
            {
                if (!EnableSteelSectionsTab)
                {
                    return false;
                }
                var valPhasage = new ValidatablePhasage(CurrentProject.Phasage, CurrentProject.CalculationParameters, true);
                var valMaterial = new ValidatableWallMaterial(CurrentProject.WallMaterial);
                return valPhasage.Validate() && valMaterial.Validate();
            }
        }

        /// <summary>
        /// Uses the same condition as ShowSteelSectionsTab.
        /// </summary>
        public bool ShowPhaseEnvelopeTab => CurrentProject.CalculationParameters.SectionType == WallSectionType.Rectangular || CurrentProject.CalculationParameters.ProjectType == ProjectType.DetailedDesign;

        /// <summary>
        /// Applies the geometry rule of EnableSteelSectionsTab without the HasEnvelopes
        /// requirement, so this tab is enabled while no envelope has phases yet.
        /// </summary>
        public bool EnablePhaseEnvelopeTab
        {
            get
            {
                var vrs = new ValidatableRectangularSectionGeometry(CurrentProject.CalculationParameters, CurrentProject.CalculationParameters.RectangularSectionGeometry, _context.ProjectInfos);
                var vcs = new ValidatableCircularSectionGeometry(CurrentProject.CalculationParameters, CurrentProject.CalculationParameters.CircularSectionGeometry, _context.ProjectInfos);
                var rectangleSectionValidation = vrs.Validate() && vcs.Validate();
                if (_context.ProjectCaseManager.CurrentCase.ScageProject.CalculationParameters.SectionType == WallSectionType.Rectangular
                    && _context.ProjectCaseManager.CurrentCase.ScageProject.WorkWidth == EnumWorkWidth.UnitLength
                    && vrs.Thickness.IsValid)
                {
                    return true;
                }

                return rectangleSectionValidation;
            }
        }

        /// <summary>
        /// Gates the rectangular-only tabs and is passed to CalculateModule2 as its third argument.
        /// </summary>
        public bool ShowModule2 => CurrentProject.CalculationParameters.SectionType == WallSectionType.Rectangular;

        /// <summary>
        /// Bindings read this property; the view does not assign it directly. The Show* methods set
        /// CurrentSelectedPageIndex first and then this property, so the licence fallback below can
        /// override the index with 0.
        /// </summary>
        public IUndoableDataVm<IScageFile> CurrentViewModel
        {
            get => _currentViewModel;
            set
            {
                // Assigning the page already shown returns at once. There is no licence check, no
                // refresh, and _firstTime keeps its value.
                if (_currentViewModel == value)
                {
                    return;
                }

                //Check licence
                ILicenceProvider licenceProvider = ServiceLocator.Current.GetInstance<ILicenceProvider>();
                // LogIn runs before IsLoggedScage is read on every switch, so a licence change is
                // picked up at the next page change.
                licenceProvider.LogIn();
                // Without a licence any target other than the welcome page is replaced by the
                // welcome page, an error message is sent, and the page index becomes 0.
                if (value != WelcomeViewModel && !licenceProvider.IsLoggedScage)
                {
                    ServiceLocator.Current.GetInstance<IMessenger>().Send(UserErrorMessage.NoLicenceErrorMessage);
                    value = WelcomeViewModel;
                    CurrentSelectedPageIndex = 0;
                }

                // The outgoing page stops receiving messages and drops to ZIndex 0, so only the
                // page shown listens and sits on top.
                if (_currentViewModel != null)
                {
                    _currentViewModel.DisconnectMessaging();
                    _currentViewModel.ZIndex = 0;
                }

                // The first assignment is stored directly. Later ones go through StackUndo with
                // the new value, the old value and the property name, and its return value becomes
                // the current page.
                _currentViewModel = _currentViewModel == null ? value : StackUndo(value, _currentViewModel, "CurrentViewModel");
                if (_currentViewModel != null)
                {
                    // The new page listens to messages and comes to the front. Update then runs on
                    // it, followed by the full Refresh of this class, which also refreshes the
                    // page and may start an automatic calculation.
                    _currentViewModel.ConnectMessaging();
                    _currentViewModel.ZIndex = 1;

                    CurrentViewModel.Update();
                    Refresh();
                }

                // Cleared on every effective switch, which is why the constructor sets it back to
                // true after its own ShowWelcome call.
                _firstTime = false;

                // These getters depend on _currentViewModel, so they are raised by name.
                // CurrentViewModel itself is raised through RaiseAllPropertyChanged inside
                // Refresh.
                RaisePropertyChanged("MenuVisibility");
                RaisePropertyChanged("ViewModels");
                RaisePropertyChanged("HeaderVisibility");
            }
        }

        public IFooterViewModel FooterViewModel { get; }

        /// <summary>
        /// Collapsed only at startup on the welcome page. Once any other page has been shown,
        /// returning to the welcome page keeps the menu visible.
        /// </summary>
        public Visibility MenuVisibility
        {
            get
            {
                if (_currentViewModel == WelcomeViewModel && _firstTime)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Collapsed when no page is set and on the welcome, calculator, help and print wizard
        /// pages. Visible on all other pages.
        /// </summary>
        public Visibility HeaderVisibility
        {
            get
            {
                if (_currentViewModel != null && !_currentViewModel.Equals(WelcomeViewModel) &&
                    !_currentViewModel.Equals(ConcreteCalculatorViewModel) &&
                    !_currentViewModel.Equals(HelpViewModel) &&
                    !_currentViewModel.Equals(PrintWizardViewModel))
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        public IAboutViewModel AboutViewModel { get; }

        public IConcreteCalculatorViewModel ConcreteCalculatorViewModel { get; }

        public IPhasesEnvelopesViewModel PhasesEnvelopesViewModel { get; }

        public SteelSectionsViewModel.ISteelSectionsTabViewModel PhasesEnvelopesSteelDesignViewModel { get; }

        public ICircularSteelSectionsTabViewModel CircularSteelSectionsViewModel { get; set; }

        public ICalculationDetailsViewModel CalculationDetailsViewModel { get; }

        public IMaterialsViewModel MaterialsViewModel { get; }

        public IWelcomeViewModel WelcomeViewModel { get; }

        public IProjectViewModel ProjectViewModel { get; }

        public IPrintWizardViewModel PrintWizardViewModel { get; }

        public IHelpViewModel HelpViewModel { get; }

        public IModule2EditorViewModel Module2EditorViewModel { get; }

        public IModule2ChecksViewModel Module2ChecksViewModel { get; }

        public IModule2UlsChecksViewModel Module2UlsChecks { get; }

        public IModule2ListingViewModel Module2ListingViewModel { get; }

        public ICircularCageListingViewModel CircularCageListingViewModel { get; }

        public IPilePreliminaryDesignTabViewModel PilePreliminaryDesignViewModel { get; }

        public IInteractionDiagramGeneratorPreliminaryDesignTabViewModel
            InteractionDiagramGeneratorPreliminaryDesignViewModel { get; }

        /// <summary>
        /// Built once in the constructor with every page, including
        /// ProjectViewModel.PropertyEditor. The setter raises "ViewModels" on each switch, but the
        /// collection's content never changes after construction.
        /// </summary>
        public ObservableCollection<IViewModelBased> ViewModels { get; }

        /// <summary>
        /// In design mode the base receives an IScageFile from the service locator; otherwise it
        /// receives null and the constructor throws. Only MaterialsViewModel and
        /// PhasesEnvelopesViewModel are created, so the other page properties stay null.
        /// </summary>
        public MainViewModel() : base(IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
        {
            if (!IsInDesignMode)
            {
                throw new Exception("Design constructor only");
            }

            MaterialsViewModel = new MaterialsViewModel();
            PhasesEnvelopesViewModel = new PhasesEnvelopesViewModel();
        }

        /// <summary>
        /// Runs in this order: localisation culture, commands, page references, print wizard
        /// back-reference, page collection, welcome page, licence and footer, messenger
        /// registrations, initial case load, language. The initial OnCaseChanged needs the pages
        /// and CurrentViewModel already assigned, because InitViewModels and Refresh use them.
        /// </summary>
        [InjectionConstructor]
        public MainViewModel(
            IFooterViewModel footerViewModel,
            IMaterialsViewModel materialsViewModel,
            IPhasesEnvelopesViewModel phasesEnvelopesViewModel,
            IProjectViewModel projectViewModel,
            SteelSectionsViewModel.ISteelSectionsTabViewModel phasesEnvelopesSteelDesignViewModel,
            ICircularSteelSectionsTabViewModel circularSteelSectionsViewModel,
            IPrintWizardViewModel printWizardViewModel,
            IConcreteCalculatorViewModel concreteCalculator,
            ICalculationDetailsViewModel crossSectionViewModel,
            IWelcomeViewModel welcomeViewModel,
            IHelpViewModel helpViewModel,
            IModule2EditorViewModel module2EditorViewModel,
            IModule2ChecksViewModel module2ChecksViewModel,
            IModule2UlsChecksViewModel module2UlsChecks,
            IModule2ListingViewModel module2ListingViewModel,
            ICircularCageListingViewModel circularCageListingViewModel,
            IPilePreliminaryDesignTabViewModel pilePreliminaryDesignViewModel,
            IInteractionDiagramGeneratorPreliminaryDesignTabViewModel
                interactionDiagramGeneratorPreliminaryDesignTabViewModel,
            IAboutViewModel aboutViewModel,
            IScageFile scageFile) : base(scageFile)
        {
            //// Init Culture in Localizable controls
            WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture = new CultureInfo(CultureInfo.CurrentCulture.Name);

            // Apart from SaveFileCommand, these commands have no CanExecute predicate and are
            // always enabled.
            ShowPropertiesEditorCommand = new RelayCommand(ShowPropertiesEditor);
            ShowAboutCommand = new RelayCommand(ShowAbout);
            ShowPrintWizardCommand = new RelayCommand(ShowPrintWizard);
            ShowConcreteCalculatorCommand = new RelayCommand(ShowConcreteCalculator);
            ShowMaterialsEditorCommand = new RelayCommand(ShowMaterialsEditor);
            ShowModule2EditorCommand = new RelayCommand(ShowModule2Editor);
            ShowModule2ChecksCommand = new RelayCommand(ShowModule2Checks);
            ShowModule2UlsChecksCommand = new RelayCommand(ShowModule2UlsChecks);
            ShowListingCommand = new RelayCommand(ShowListing);
            ShowPhasesEnvelopsCommand = new RelayCommand(ShowPhasesEnvelops);
            ShowPhasesEnvelopsSteelDesignCommand = new RelayCommand(ShowPhasesEnvelopsSteelDesign);
            ShowPilePreliminaryDesignCommand = new RelayCommand(ShowPilePreliminaryDesign);
            ShowInteractionDiagramGeneratorPreliminaryDesignCommand = new RelayCommand(ShowInteractionDiagramGeneratorPreliminaryDesign);
            ShowCaseManagerCommand = new RelayCommand(ShowCaseManager);
            ShowWelcomeCommand = new RelayCommand(ShowWelcome);
            ShowHelpCommand = new RelayCommand(ShowHelp);

            // A read-only document is never written to its own path; Save As is forced instead.
            // The command is enabled only while ProjectHasChanged is true, and the
            // ProjectHasChanged setter raises CanExecuteChanged so this updates.
            SaveFileCommand = new RelayCommand(() =>
            {
                if (_context.IsReadOnly)
                {
                    SaveFileAs();
                    return;
                }

                SaveFile();
            }, () => ProjectHasChanged);

            SaveFileAsCommand = new RelayCommand(SaveFileAs);
            // A null or empty parameter makes OpenFile show the file dialog. A recent-file path
            // opens that file directly.
            OpenFileCommand = new RelayCommand<string>((x) => OpenFile(x));
            NewFileCommand = new RelayCommand(NewFile);
            ShowCalculationDetailsCommand = new RelayCommand(ShowCalculationDetails);
            AboutViewModel = aboutViewModel;
            PhasesEnvelopesViewModel = phasesEnvelopesViewModel;
            PhasesEnvelopesSteelDesignViewModel = phasesEnvelopesSteelDesignViewModel;
            CircularSteelSectionsViewModel = circularSteelSectionsViewModel;
            ConcreteCalculatorViewModel = concreteCalculator;
            MaterialsViewModel = materialsViewModel;
            CalculationDetailsViewModel = crossSectionViewModel;
            WelcomeViewModel = welcomeViewModel;
            PrintWizardViewModel = printWizardViewModel;
            FooterViewModel = footerViewModel;
            HelpViewModel = helpViewModel;
            Module2EditorViewModel = module2EditorViewModel;
            Module2ChecksViewModel = module2ChecksViewModel;
            Module2UlsChecks = module2UlsChecks;
            Module2ListingViewModel = module2ListingViewModel;
            CircularCageListingViewModel = circularCageListingViewModel;
            PilePreliminaryDesignViewModel = pilePreliminaryDesignViewModel;
            InteractionDiagramGeneratorPreliminaryDesignViewModel =
                interactionDiagramGeneratorPreliminaryDesignTabViewModel;

            // Gives the print wizard a reference back to this instance before any page receives
            // data.
            PrintWizardViewModel.MainViewModel = this;
            ProjectViewModel = projectViewModel;

            // Lists every page that can become CurrentViewModel, so that a view can bind to the
            // whole set. The property editor belongs to ProjectViewModel but is a page of its own
            // here.
            ViewModels = new ObservableCollection<IViewModelBased>
            {
                Module2EditorViewModel,
                Module2ChecksViewModel,
                Module2UlsChecks,
                Module2ListingViewModel,
                CircularCageListingViewModel,

                PhasesEnvelopesViewModel,
                ProjectViewModel,
                ProjectViewModel.PropertyEditor,
                PhasesEnvelopesSteelDesignViewModel,
                CircularSteelSectionsViewModel,
                PilePreliminaryDesignViewModel,
                InteractionDiagramGeneratorPreliminaryDesignViewModel,
                ConcreteCalculatorViewModel,
                MaterialsViewModel,
                WelcomeViewModel,
                CalculationDetailsViewModel,
                PrintWizardViewModel,
                HelpViewModel,
                AboutViewModel
            };

            // Runs before the footer, the messenger registrations and the initial case load. The
            // switch triggers a Refresh that reads CurrentProject from the document given to the
            // base constructor.
            ShowWelcome();

            ILicenceProvider licenceProvider = ServiceLocator.Current.GetInstance<ILicenceProvider>();
            // The licence is read again here, after the welcome switch, so the footer's protection
            // provider is built from the current licence state.
            licenceProvider.LogIn();
            // The footer shows the details of the licence just read.
            FooterViewModel.SetProtectionProvider(new global::ViewModels.Shared.LicenceProtectionProvider(licenceProvider));

            // Set after ShowWelcome because the setter clears it. With it true, MenuVisibility
            // hides the menu on the startup welcome page.
            _firstTime = true;

            // Every registration uses this instance as recipient. Data messages mark the project
            // dirty and may start a calculation. Case, open and new-file messages reload the
            // document. View messages switch pages.
            ServiceLocator.Current.GetInstance<IMessenger>().Register<DataChangedMessage>(this, OnDatachanged);
            ServiceLocator.Current.GetInstance<IMessenger>().Register<DataChangedCalculatorMessage>(this, OnDataChangedCalculator);
            ServiceLocator.Current.GetInstance<IMessenger>().Register<CaseChangedMessage>(this, OnCaseChanged);
            ServiceLocator.Current.GetInstance<IMessenger>().Register<OpenFileMessage>(this, OnOpenFileMessageReceived);
            ServiceLocator.Current.GetInstance<IMessenger>().Register<NewFileMessage>(this, OnNewFileMessageReceived);
            ServiceLocator.Current.GetInstance<IMessenger>().Register<ShowExamplesMessage>(this, OnShowExamplesReceived);
            ServiceLocator.Current.GetInstance<IMessenger>().Register<ChangeCurrentViewMessage>(this, OnChangeCurrentViewMessageReceived);
            // RefreshMessage triggers a full Refresh. ResetDatasMessage hands _context to the page
            // shown only. ReloadPhasesEnvelopesMessage only sets the three reload flags.
            ServiceLocator.Current.GetInstance<IMessenger>().Register<RefreshMessage>(this, x => this.Refresh());
            ServiceLocator.Current.GetInstance<IMessenger>().Register<ResetDatasMessage>(this, x => CurrentViewModel.SetDatas(_context));
            ServiceLocator.Current.GetInstance<IMessenger>().Register<ReloadPhasesEnvelopesMessage>(this, x => ReloadPhasesEnvelopes());

            // Called with null because OnCaseChanged ignores its argument. It gives _context to
            // every page and refreshes, creating a document first if _context is null.
            OnCaseChanged(null);

            //SetCurrentLanguage
            LocalizationProvider.ChangeLanguageTo(ServiceLocator.Current.GetInstance<IOptionFile>().Language);
        }

        /// <summary>
        /// Falls back to the localized "MainMenuCurrentCase" label when there is no document, case
        /// manager or current case.
        /// </summary>
        public string CurrentCaseName
        {
            get
            {
                return _context?.ProjectCaseManager?.CurrentCase?.Name ?? LocalizationProvider.Get("MainMenuCurrentCase");
            }
        }

        public string CrossSectionsIcon => "pack://application:,,,/Resources;component/Images/MenuIcons/details.png";

        /// <summary>
        /// Shows the error icon when either geometry validator fails, whatever the section type. It
        /// ignores the unit-length shortcut that the Enable* getters apply.
        /// </summary>
        public string ProjectIcon
        {
            get
            {
                var vrs = new ValidatableRectangularSectionGeometry(CurrentProject.CalculationParameters, CurrentProject.CalculationParameters.RectangularSectionGeometry, _context.ProjectInfos);
                var vcs = new ValidatableCircularSectionGeometry(CurrentProject.CalculationParameters, CurrentProject.CalculationParameters.CircularSectionGeometry, _context.ProjectInfos);

                return !vrs.Validate() || !vcs.Validate()
                    ? "pack://application:,,,/Resources;component/Images/MenuIcons/project_err.png"
                    : "pack://application:,,,/Resources;component/Images/MenuIcons/project.png";
            }
        }

        /// <summary>
        /// Uses the same wall material validator as CheckIcon, so both icons switch to their error
        /// variants together.
        /// </summary>
        public string MaterialsIcon => new ValidatableWallMaterial(CurrentProject.WallMaterial).Validate() ? "pack://application:,,,/Resources;component/Images/MenuIcons/Materials.png" : "pack://application:,,,/Resources;component/Images/MenuIcons/Materials_err.png";

        public string CheckIcon => new ValidatableWallMaterial(CurrentProject.WallMaterial).Validate() ? "pack://application:,,,/Resources;component/Images/MenuIcons/verifs.png" : "pack://application:,,,/Resources;component/Images/MenuIcons/verifs_err.png";

        public string ListingIcon => "pack://application:,,,/Resources;component/Images/MenuIcons/listing.png";

        /// <summary>
        /// Shows the error icon only when the cage input tab is enabled and the cage itself fails
        /// validation. Example: input enabled and cage invalid gives cage_err.png; a disabled input
        /// tab gives the plain icon.
        /// </summary>
        public string CageEditorIcon
        {
            get
            {
                if (!EnableCageInputTab || EnableCageTabs)
                {
                    return "pack://application:,,,/Resources;component/Images/MenuIcons/cage.png";
                }

                return "pack://application:,,,/Resources;component/Images/MenuIcons/cage_err.png";
            }
        }

        /// <summary>
        /// A disabled tab shows the plain icon. An enabled tab with no envelope holding phases
        /// shows the error icon. Otherwise the phasage validator decides, called with false,
        /// whereas the tab-enabling checks pass true.
        /// </summary>
        public string PhasesEnvelopsIcon
        {
            get
            {
                if (!EnablePhaseEnvelopeTab)
                {
                    return "pack://application:,,,/Resources;component/Images/MenuIcons/envelope.png";
                }

                if (!HasEnvelopes)
                {
                    return "pack://application:,,,/Resources;component/Images/MenuIcons/envelope_err.png";
                }

                return new ValidatablePhasage(CurrentProject.Phasage, CurrentProject.CalculationParameters, false).Validate()
                    ? "pack://application:,,,/Resources;component/Images/MenuIcons/envelope.png"
                    : "pack://application:,,,/Resources;component/Images/MenuIcons/envelope_err.png";
            }
        }

        /// <summary>
        /// A missing document or a disabled tab gives the plain icon. Otherwise the phasage must
        /// validate and, for non-rectangular sections, the circular cage as well.
        /// </summary>
        public string SteelSectionsIcon
        {
            get
            {
                if (_context == null || !EnableSteelSectionsTab)
                {
                    return "pack://application:,,,/Resources;component/Images/MenuIcons/steel.png";
                }

                var isValidPhasage = new ValidatablePhasage(CurrentProject.Phasage, CurrentProject.CalculationParameters, true).Validate();

                // Rectangular sections skip the circular cage check.
                var isValidSection = CurrentProject.CalculationParameters.SectionType == WallSectionType.Rectangular || new ValidatableCircularCage(CurrentProject.CircularCage, CurrentProject, _context.ProjectInfos).Validate();

                return isValidPhasage && isValidSection
                    ? "pack://application:,,,/Resources;component/Images/MenuIcons/steel.png"
                    : "pack://application:,,,/Resources;component/Images/MenuIcons/steel_err.png";
            }
        }

        /// <summary>
        /// Checks _context before validating, unlike the geometry-based icons above. With no
        /// document it returns the plain icon.
        /// </summary>
        public string CircularPreliminaryDesignIcon
        {
            get
            {
                if (_context == null)
                {
                    return "pack://application:,,,/Resources;component/Images/MenuIcons/circular_prelim.png";
                }

                return new ValidatableCircularPreliminaryDesign(CurrentProject.CircularPreliminaryDesign, _context.ProjectInfos, CurrentProject.WallMaterial, CurrentProject.CalculationParameters.CircularSectionGeometry).Validate()
                    ? "pack://application:,,,/Resources;component/Images/MenuIcons/circular_prelim.png"
                    : "pack://application:,,,/Resources;component/Images/MenuIcons/circular_prelim_err.png";
            }
        }

        /// <summary>
        /// Validates only the research parameters of the interaction diagram generator against the
        /// wall material.
        /// </summary>
        public string CircularPreliminaryDesignInteractionDiagramIcon
        {
            get
            {
                if (_context == null)
                {
                    return "pack://application:,,,/Resources;component/Images/MenuIcons/circular_prelim_interaction_diagram.png";
                }
                return new ValidatableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters
                    (CurrentProject.CircularPreliminaryDesign.InteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters, _context.ProjectInfos, CurrentProject.WallMaterial).Validate()
                    ? "pack://application:,,,/Resources;component/Images/MenuIcons/circular_prelim_interaction_diagram.png"
                    : "pack://application:,,,/Resources;component/Images/MenuIcons/circular_prelim_interaction_diagram_err.png";
            }
        }

        /// <summary>
        /// Built from the application version, the shortened file path when one is set, and " - *"
        /// while unsaved changes exist. Example: an unsaved edit to a 40-character path gives
        /// version, " - ", the full path, then " - *".
        /// </summary>
        public string MainTitle
        {
            get
            {
                var title = string.Empty;
                if (string.IsNullOrEmpty(_context?.ProjectInfos?.ProjectFilePath))
                {
                    title = "Scage V" + Reflexion.GetAppVersion();
                }
                else
                {
                    title = "Scage V" + Reflexion.GetAppVersion() + " - " + FormattedPath(_context.ProjectInfos.ProjectFilePath, 15);
                }

                if (ProjectHasChanged)
                {
                    title += " - *";
                }

                return title;
            }
        }

        /// <summary>
        /// Paths shorter than bound are returned unchanged. Longer ones keep the first prefixLength
        /// characters, a "(...)" marker and the last bound characters. Example: a 200-character
        /// path with prefix 15 gives 15 + 5 + 120 = 140 characters.
        /// </summary>
        private string FormattedPath(string projectFilePath, int prefixLength)
        {
            var bound = 120;
            if (projectFilePath.Length >= bound)
            {
                return projectFilePath.Substring(0, prefixLength) + "(...)" +
                                    projectFilePath.Substring(projectFilePath.Length - bound, bound);
            }
            return projectFilePath;
        }

        public RelayCommand ShowCaseManagerCommand { get; }
        public RelayCommand ShowWelcomeCommand { get; }

        /// <summary>
        /// The welcome page is refreshed before the switch. The index is set to -1, the value the
        /// print wizard also uses, rather than one of the numbered pages.
        /// </summary>
        public void ShowWelcome()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowWelcome");
            WelcomeViewModel.Refresh();
            CurrentSelectedPageIndex = -1;
            CurrentViewModel = WelcomeViewModel;
        }

        public RelayCommand ShowPrintWizardCommand { get; }

        /// <summary>
        /// The print wizard shares index -1 with the welcome page, so neither maps to a numbered
        /// page.
        /// </summary>
        public void ShowPrintWizard()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowPrintWizard");
            CurrentSelectedPageIndex = -1;
            CurrentViewModel = PrintWizardViewModel;
        }

        /// <summary>
        /// Index 0 is also the index the licence fallback in the CurrentViewModel setter assigns.
        /// New and open operations end here.
        /// </summary>
        public void ShowCaseManager()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowCaseManager");
            CurrentSelectedPageIndex = 0;
            CurrentViewModel = ProjectViewModel;
        }

        public RelayCommand ShowMaterialsEditorCommand { get; }

        private void ShowMaterialsEditor()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowMaterialsEditor");
            CurrentSelectedPageIndex = 2;
            CurrentViewModel = MaterialsViewModel;
        }

        public RelayCommand ShowPhasesEnvelopsCommand { get; }

        public void ShowPhasesEnvelops()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowPhasesEnvelops");
            CurrentSelectedPageIndex = 3;
            CurrentViewModel = PhasesEnvelopesViewModel;
        }

        public RelayCommand ShowPhasesEnvelopsSteelDesignCommand { get; }

        /// <summary>
        /// The index is set before the branch, so it stays 4 even if the licence fallback replaces
        /// the target page.
        /// </summary>
        public void ShowPhasesEnvelopsSteelDesign()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowPhasesEnvelopsSteelDesign");
            CurrentSelectedPageIndex = 4;
            // Rectangular sections open the rectangular steel page and every other section type opens the
            // circular one, both under index 4.
            if (CurrentProject.CalculationParameters.SectionType == WallSectionType.Rectangular)
            {
                CurrentViewModel = PhasesEnvelopesSteelDesignViewModel;
            }
            else
            {
                CurrentViewModel = CircularSteelSectionsViewModel;
            }
        }

        public RelayCommand ShowCalculationDetailsCommand { get; }

        public void ShowCalculationDetails()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowCalculationDetailsCommand");
            CurrentSelectedPageIndex = 5;
            CurrentViewModel = CalculationDetailsViewModel;
        }

        public RelayCommand ShowModule2EditorCommand { get; }

        private void ShowModule2Editor()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowModule2Editor");
            CurrentSelectedPageIndex = 6;
            CurrentViewModel = Module2EditorViewModel;
        }

        public RelayCommand ShowModule2UlsChecksCommand { get; }

        /// <summary>
        /// Page index 7 holds the ULS checks and index 8 the other module 2 checks. The log text is
        /// shared with ShowModule2Checks.
        /// </summary>
        private void ShowModule2UlsChecks()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowModule2Checks");
            CurrentSelectedPageIndex = 7;
            CurrentViewModel = Module2UlsChecks;
        }

        public RelayCommand ShowModule2ChecksCommand { get; }

        private void ShowModule2Checks()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowModule2Checks");
            CurrentSelectedPageIndex = 8;
            CurrentViewModel = Module2ChecksViewModel;
        }

        public RelayCommand ShowListingCommand { get; }

        /// <summary>
        /// Only the index is fixed; which listing page appears follows the section type read at the
        /// moment of the call.
        /// </summary>
        private void ShowListing()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowModule2Listing");
            CurrentSelectedPageIndex = 9;
            // Rectangular sections open the rectangular listing and other section types the circular one,
            // both under index 9.
            if (CurrentProject.CalculationParameters.SectionType == WallSectionType.Rectangular)
            {
                CurrentViewModel = Module2ListingViewModel;
            }
            else
            {
                CurrentViewModel = CircularCageListingViewModel;
            }
        }


        public RelayCommand ShowPilePreliminaryDesignCommand { get; }

        public void ShowPilePreliminaryDesign()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowPilePreliminaryDesign");
            CurrentSelectedPageIndex = 10;
            CurrentViewModel = PilePreliminaryDesignViewModel;
        }

        public RelayCommand ShowInteractionDiagramGeneratorPreliminaryDesignCommand { get; }

        public void ShowInteractionDiagramGeneratorPreliminaryDesign()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowInteractionDiagramGeneratorPreliminaryDesign");
            CurrentSelectedPageIndex = 11;
            CurrentViewModel = InteractionDiagramGeneratorPreliminaryDesignViewModel;
        }

        public RelayCommand ShowAboutCommand { get; }

        /// <summary>
        /// Index 12 is not assigned by any Show* method in this class.
        /// </summary>
        public void ShowAbout()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowAbout");
            CurrentSelectedPageIndex = 13;
            CurrentViewModel = AboutViewModel;
        }

        public RelayCommand ShowHelpCommand { get; }

        private void ShowHelp()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowHelp");
            CurrentSelectedPageIndex = 14;
            CurrentViewModel = HelpViewModel;
        }

        public RelayCommand ShowPropertiesEditorCommand { get; }

        /// <summary>
        /// Opens the editor owned by ProjectViewModel as a page of its own, at index 15.
        /// </summary>
        public void ShowPropertiesEditor()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowPropertiesEditor");
            CurrentSelectedPageIndex = 15;
            CurrentViewModel = ProjectViewModel.PropertyEditor;
        }

        public RelayCommand ShowConcreteCalculatorCommand { get; }

        public void ShowConcreteCalculator()
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel ShowConcreteCalculator");
            CurrentSelectedPageIndex = 16;
            CurrentViewModel = ConcreteCalculatorViewModel;
        }

        public RelayCommand SaveFileAsCommand { get; }

        /// <summary>
        /// The path is changed and SaveFile runs only when the dialog returns true. On cancel
        /// nothing changes and ProjectHasChanged stays true, which is how NewFile, OpenFile and
        /// Close detect an aborted save.
        /// </summary>
        private void SaveFileAs()
        {
            //Warning when overwrite file in save dialog
            SaveFileDialog saveFileDialog = new SaveFileDialog() { Filter = Strings.ScageFiles + " (*.scg)|*.scg" };

            var dialogResult = saveFileDialog.ShowDialog();
            if (dialogResult == true)
            {
                _context.ProjectInfos.ProjectFilePath = saveFileDialog.FileName;
                SaveFile();
            }
        }

        public RelayCommand SaveFileCommand { get; }

        /// <summary>
        /// With no path yet this defers to SaveFileAs. When that succeeds it sets a non-empty path
        /// and calls back in, so the recursion stops after one round.
        /// </summary>
        private void SaveFile()
        {
            if (string.IsNullOrEmpty(_context.ProjectInfos.ProjectFilePath))
            {
                SaveFileAs();
                return;
            }

            ServiceLocator.Current.GetInstance<ILoggerService>().Info("Save project " + _context.ProjectInfos.ProjectFilePath);

            // Writes the whole document to ProjectFilePath. The path is then pushed to the
            // recent-file list and the read-only flag is lifted, so later saves go to this path.
            _context.GetSerializerProxy().Serialize<ISerializerProxy<IScageFile>, IScageFile>(_context.ProjectInfos.ProjectFilePath);

            RecentFileListProvider.UpdateRencentFiles(_context.ProjectInfos.ProjectFilePath);

            if (_context.IsReadOnly)
            {
                _context.IsReadOnly = false;
            }

            // Clearing the flag disables SaveFileCommand through CanExecuteChanged. MainTitle is
            // raised to drop the " - *" suffix.
            ProjectHasChanged = false;
            RaisePropertyChanged("MainTitle");
        }

        public RelayCommand NewFileCommand { get; }

        /// <summary>
        /// Requires a licence, then asks about unsaved changes. Yes saves and continues only if the
        /// save really cleared the dirty flag, No discards the changes, Cancel aborts.
        /// </summary>
        private void NewFile()
        {
            //Check licence
            ILicenceProvider licenceProvider = ServiceLocator.Current.GetInstance<ILicenceProvider>();
            licenceProvider.LogIn();
            if (!licenceProvider.IsLoggedScage)
            {
                ServiceLocator.Current.GetInstance<ILoggerService>().Info("No licence");
                ServiceLocator.Current.GetInstance<IMessenger>().Send(UserErrorMessage.NoLicenceErrorMessage);
                return;
            }

            ServiceLocator.Current.GetInstance<ILoggerService>().Info("Create new project");

            //Open warning dialog only if file modified
            if (ProjectHasChanged)
            {
                MessageBoxResult result = MessageBox.Show(LocalizationProvider.Get("AskSave"), "Scage", MessageBoxButton.YesNoCancel, MessageBoxImage.Information);

                if (result == MessageBoxResult.Yes)
                {
                    SaveFile();
                    if (ProjectHasChanged)
                    {
                        return;
                    }
                }
                else if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
            }

            // The document is replaced first, then every page receives it, then the case manager
            // is shown. ProjectHasChanged is cleared last, so page updates during the switch do
            // not leave the new file marked dirty.
            CreateNewScageFile();

            InitViewModels();

            ShowCaseManager();

            ProjectHasChanged = false;

            RaisePropertyChanged("CurrentViewModel");
            RaisePropertyChanged("MainTitle");
        }

        /// <summary>
        /// Replaces _context with the IScageFile resolved from the service locator and seeds its
        /// current case. The seed is a localized name ending in " 1", one phase source, one
        /// circular and one rectangular cage element, and the unit system taken from the options.
        /// </summary>
        private void CreateNewScageFile()
        {
            _context = ServiceLocator.Current.GetInstance<IScageFile>();

            _context.ProjectCaseManager.CurrentCase.Name = LocalizationProvider.Get("Case") + " 1";

            _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.AddPhaseSource();
            // Each cage element is constructed with the cage that receives it.
            _context.ProjectCaseManager.CurrentCase.ScageProject.CircularCage.AddCageElement(new CircularCageElement(_context.ProjectCaseManager.CurrentCase.ScageProject.CircularCage));
            _context.ProjectCaseManager.CurrentCase.ScageProject.Cage.AddCageElement(new RectangularCageElement(_context.ProjectCaseManager.CurrentCase.ScageProject.Cage));

            //Unit system
            IOptionFile optionFile = ServiceLocator.Current.GetInstance<IOptionFile>();

            _context.ProjectInfos.UnitSystem = optionFile.UnitSystem;
        }

        /// <summary>
        /// Raises a change on every set, even when the value is unchanged.
        /// </summary>
        public int CurrentSelectedPageIndex
        {
            get => _currentSelectedPageIndex;
            set
            {
                _currentSelectedPageIndex = value;
                RaisePropertyChanged("CurrentSelectedPageIndex");
            }
        }

        public RelayCommand<string> OpenFileCommand { get; }

        /// <summary>
        /// Open a file or open a dialog
        /// </summary>
        /// <param name="filePath">filePath in case of recent file</param>
        /// <param name="defaultPath">defaultPath of the dialog is specified</param>
        private void OpenFile(string filePath, string defaultPath = "")
        {
            ILicenceProvider licenceProvider = ServiceLocator.Current.GetInstance<ILicenceProvider>();
            licenceProvider.LogIn();
            if (!licenceProvider.IsLoggedScage)
            {
                ServiceLocator.Current.GetInstance<IMessenger>().Send(UserErrorMessage.NoLicenceErrorMessage);
                return;
            }

            // Yes saves and then continues, No discards the changes, and Cancel, or a cancelled
            // Save As, aborts the whole operation.
            if (ProjectHasChanged)
            {
                MessageBoxResult result = MessageBox.Show(LocalizationProvider.Get("AskSave"), "Scage", MessageBoxButton.YesNoCancel, MessageBoxImage.Information);

                if (result == MessageBoxResult.Yes)
                {
                    SaveFile();
                    if (ProjectHasChanged)
                    {
                        return;
                    }
                }
                else if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
            }

            // Recent files and the open message pass a path and skip the dialog. Toolbar and
            // gesture opens pass null and get the dialog.
            if (string.IsNullOrEmpty(filePath))
            {
                var openFileDialog = new OpenFileDialog() { Filter = Strings.ScageFiles + " (*.scg)|*.scg" };

                if (!string.IsNullOrEmpty(defaultPath))
                {
                    openFileDialog.InitialDirectory = defaultPath;
                }

                var dialogResult = openFileDialog.ShowDialog();
                if (dialogResult == true)
                {
                    filePath = openFileDialog.FileName;
                }
                else
                {
                    return;
                }
            }

            // OpenProjectFromFile returns without loading when the file does not exist. Update and
            // Refresh below still run on the current document.
            OpenProjectFromFile(filePath);

            CurrentViewModel.Update();
            Refresh();
        }

        /// <summary>
        /// The file's existence is checked before _context is touched, so a missing file leaves the
        /// current document, pages and title as they were.
        /// </summary>
        private void OpenProjectFromFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return;
            }

            ServiceLocator.Current.GetInstance<ILoggerService>().Info("Opening " + filePath);

            _context = ServiceLocator.Current.GetInstance<IScageFile>();

            // The case list is emptied before the file is read into the same document. If the file
            // yields no cases, a case from the service locator is added so that Cases[0] exists.
            _context.ProjectCaseManager.Cases.Clear();

            _context.GetSerializerProxy().DeserializeFromFile<ISerializerProxy<IScageFile>, IScageFile>(filePath);
            _context.ProjectInfos.ProjectFilePath = filePath;
            if (_context.ProjectCaseManager.Cases.Count == 0)
            {
                _context.ProjectCaseManager.Add(ServiceLocator.Current.GetInstance<IScageCase>());
            }

            // The first case in the file becomes current, whichever case was current when the file
            // was saved.
            _context.ProjectCaseManager.CurrentCase = _context.ProjectCaseManager.Cases[0];

            RecentFileListProvider.UpdateRencentFiles(filePath);

            // Pages receive the loaded document before the case manager switch, so the switch
            // refreshes against it.
            InitViewModels();

            ShowCaseManager();

            ProjectHasChanged = false;
            RaisePropertyChanged("MainTitle");
        }

        /// <summary>
        /// Written only by Close. It is meaningful right after a Close call.
        /// </summary>
        public bool CanBeClosed { get; private set; }

        /// <summary>
        /// Private, so only this class marks or clears the dirty state. Callers raise MainTitle
        /// themselves, since the title depends on this flag.
        /// </summary>
        private bool ProjectHasChanged
        {
            get => _projectHasChanged;
            set
            {
                _projectHasChanged = value;
                SaveFileCommand.RaiseCanExecuteChanged();
                SaveFileAsCommand.RaiseCanExecuteChanged();
                RaisePropertyChanged("ProjectHasChanged");
            }
        }

        /// <summary>
        /// Starts at true, so a clean project or a No answer lets the window close.
        /// </summary>
        public void Close()
        {
            // The caller reads CanBeClosed after Close returns. Cancel on the save prompt keeps
            // the window open, and so does Yes when the project is still unsaved afterwards (the
            // Save As dialog was cancelled).
            CanBeClosed = true;
            if (ProjectHasChanged)
            {
                //Save file
                MessageBoxResult result = MessageBox.Show(LocalizationProvider.Get("AskSave"), "Scage", MessageBoxButton.YesNoCancel, MessageBoxImage.Information);

                if (result == MessageBoxResult.Yes)
                {
                    SaveFile();
                    CanBeClosed = !ProjectHasChanged;
                }
                else if (result == MessageBoxResult.Cancel)
                {
                    CanBeClosed = false;
                }
            }
        }

        /// <summary>
        /// Creates a document first if none exists. It then gives _context to every page.
        /// ReloadPhasesEnvelopes follows the calculation details page, so the three envelope and
        /// steel pages are marked to reload their data.
        /// </summary>
        private void InitViewModels()
        {
            if (_context == null)
            {
                CreateNewScageFile();
            }

            // Logs the page shown, which still refers to the previous document's view at this
            // point.
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("Initialize view models: " + CurrentViewModel);
            ProjectViewModel.CaseManagerViewModel.SetDatas(_context);
            ConcreteCalculatorViewModel.SetDatas(_context);
            ProjectViewModel.PropertyEditor.SetDatas(_context);
            MaterialsViewModel.SetDatas(_context);
            PhasesEnvelopesViewModel.SetDatas(_context);
            PhasesEnvelopesSteelDesignViewModel.SetDatas(_context);
            CircularSteelSectionsViewModel.SetDatas(_context);
            CalculationDetailsViewModel.SetDatas(_context);
            ReloadPhasesEnvelopes();
            Module2EditorViewModel.SetDatas(_context);
            Module2ListingViewModel.SetDatas(_context);
            CircularCageListingViewModel.SetDatas(_context);
            PilePreliminaryDesignViewModel.SetDatas(_context);
            InteractionDiagramGeneratorPreliminaryDesignViewModel.SetDatas(_context);
            Module2UlsChecks.SetDatas(_context);
            Module2ChecksViewModel.SetDatas(_context);
            PrintWizardViewModel.SetDatas(_context);
            AboutViewModel.SetDatas(_context);
        }

        /// <summary>
        /// Only raises flags. The pages reload themselves when they next use their data. The
        /// messenger handler and InitViewModels both call this.
        /// </summary>
        private void ReloadPhasesEnvelopes()
        {
            CircularSteelSectionsViewModel.ToReload = true;
            PhasesEnvelopesSteelDesignViewModel.ToReload = true;
            PhasesEnvelopesViewModel.ToReload = true;
        }

        /// <summary>
        /// Adds a custom routed command for Ctrl+Shift+S as Save As, next to the standard Save,
        /// Print, New and Open commands. Each binding is registered both for this class type and in
        /// this instance's CommandBindings.
        /// </summary>
        protected override void InitialiseCommandBindings()
        {
            base.InitialiseCommandBindings();
            RoutedCommand saveAsCommand = new RoutedCommand();
            saveAsCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift));

            CommandBinding saveCb = new CommandBinding(ApplicationCommands.Save, SaveExecuted);
            CommandBinding saveAsCb = new CommandBinding(saveAsCommand, SaveAsExecuted);
            CommandBinding printCb = new CommandBinding(ApplicationCommands.Print, PrintExecuted);
            CommandBinding newCb = new CommandBinding(ApplicationCommands.New, NewExecuted);
            CommandBinding openCb = new CommandBinding(ApplicationCommands.Open, OpenExecuted);

            CommandManager.RegisterClassCommandBinding(GetType(), saveCb);
            CommandManager.RegisterClassCommandBinding(GetType(), printCb);
            CommandManager.RegisterClassCommandBinding(GetType(), saveAsCb);
            CommandManager.RegisterClassCommandBinding(GetType(), newCb);
            CommandManager.RegisterClassCommandBinding(GetType(), openCb);

            CommandBindings.Add(saveCb);
            CommandBindings.Add(printCb);
            CommandBindings.Add(saveAsCb);
            CommandBindings.Add(newCb);
            CommandBindings.Add(openCb);
        }

        /// <summary>
        /// Gesture handlers forward to the matching RelayCommand, so keyboard, menu and message
        /// paths share one implementation.
        /// </summary>
        protected void NewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            NewFileCommand.Execute(null);
        }

        protected void SaveAsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SaveFileAsCommand.Execute(null);
        }

        protected void PrintExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ShowPrintWizardCommand.Execute(null);
        }


        /// <summary>
        /// Passes null, so OpenFile always shows the file dialog for this gesture.
        /// </summary>
        protected void OpenExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFileCommand.Execute(null);
        }

        protected void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SaveFileCommand.Execute(null);
        }

        /// <summary>
        /// Only the calculator, help and about views are handled. Any other requested view is
        /// ignored.
        /// </summary>
        private void OnChangeCurrentViewMessageReceived(ChangeCurrentViewMessage obj)
        {
            switch (obj.ViewModelToShow)
            {
                case Messages.EnumView.Calculator:
                    ShowConcreteCalculator();
                    break;
                case Messages.EnumView.Help:
                    ShowHelp();
                    break;
                case Messages.EnumView.About:
                    ShowAbout();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Gives the messenger path the same licence check and save prompt as the menu command.
        /// </summary>
        private void OnNewFileMessageReceived(NewFileMessage obj)
        {
            NewFile();
        }

        /// <summary>
        /// A message with an empty FilePath makes OpenFile show the dialog.
        /// </summary>
        private void OnOpenFileMessageReceived(OpenFileMessage obj)
        {
            OpenFile(obj.FilePath);
        }

        private void OnShowExamplesReceived(ShowExamplesMessage msg)
        {
            // The examples are offered through the open dialog, starting in the "Exemples" folder
            // next to the executing assembly.
            // CodeBase is a URI: its directory begins with "file:\", cut off as at the other call sites.
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
            if (path.StartsWith(@"file:\"))
                path = path.Substring(6);
            OpenFile("", Path.Combine(path, "Exemples"));
        }

        /// <summary>
        /// The case manager has already switched CurrentCase. This hands the same document back to
        /// every page and refreshes, so each page rereads the new case.
        /// </summary>
        private void OnCaseChanged(CaseChangedMessage message)
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("Switch to case: " + CurrentCaseName);
            InitViewModels();
            Refresh();
        }

        /// <summary>
        /// Re-raises every derived property and refreshes the page shown, then stops if a
        /// calculation is running. With automatic calculation a changed cage wins over a changed
        /// selected envelope, and only one calculation starts. Example: cage and envelope both
        /// changed gives LaunchCalculationModule2(false). If neither starts, a page that shows
        /// results reloads them on a pool thread.
        /// </summary>
        public override void Refresh()
        {
            var performDefaultRefresh = true;
            var optionFile = ServiceLocator.Current.GetInstance<IOptionFile>();
            RaiseAllPropertyChanged();
            CurrentViewModel.Refresh();
            if (_isCalculating)
            {
                return;
            }

            if (optionFile.CalculateAutomatically && CurrentProject.Cage.HasChanged)
            {
                LaunchCalculationModule2(false);
                performDefaultRefresh = false;
            }
            else
            {
                if (optionFile.CalculateAutomatically && CurrentProject.Phasage.SelectedEnvelope != null && CurrentProject.Phasage.SelectedEnvelope.HasChanged)
                {
                    LaunchCalculation(false);
                    performDefaultRefresh = false;
                }


            }

            if (performDefaultRefresh)
            {
                var currentViewModel = CurrentViewModel;
                if (currentViewModel is IContainsResultViewModel containsResultVM)
                {
                    // Fire-and-forget on a thread-pool thread. The page's ReloadResults runs off
                    // the UI thread here, unlike the reload at the end of a calculation.
                    Task.Run(() => containsResultVM.ReloadResults());
                }
            }
        }

        /// <summary>
        /// Calculator edits only mark the project dirty. They set no HasChanged flag and start no
        /// calculation.
        /// </summary>
        private void OnDataChangedCalculator(DataChangedCalculatorMessage dataChangedCalculatorMessage)
        {
             ProjectHasChanged = true;
                RaisePropertyChanged("MainTitle");
        }

        /// <summary>
        /// ForceReload messages do not mark the project dirty. Each change type sets the flags that
        /// select which results must be recomputed. NoImpact leaves before any refresh or
        /// calculation.
        /// </summary>
        private void OnDatachanged(DataChangedMessage dataChangedMessage)
        {
            ServiceLocator.Current.GetInstance<ILoggerService>().Info("MainViewModel.OnDatachanged (caller " + (dataChangedMessage?.CallerName ?? "unknown") + ")");
            if (!dataChangedMessage.ForceReload)
            {
                ProjectHasChanged = true;
                RaisePropertyChanged("MainTitle");
            }

            var optionFile = ServiceLocator.Current.GetInstance<IOptionFile>();
            switch (dataChangedMessage.DataChangedType)
            {
                case DataChangedType.Module1AllCases:
                    // Marks every envelope, not just the selected one, so all cases recompute.
                    CurrentProject.Phasage.Envelopes.ForEach(x => x.HasChanged = true);
                    break;
                case DataChangedType.All:
                    CurrentProject.Phasage.Envelopes.ForEach(x => x.HasChanged = true);
                    // All four change flags are set, covering phasage, cage and both preliminary
                    // design results.
                    CurrentProject.Cage.HasChanged = true;
                    CurrentProject.CircularPreliminaryDesign.PilePreliminaryDesignHasChanged = true;
                    CurrentProject.CircularPreliminaryDesign.CircularPreliminaryDesignInteractionDiagramHasChanged = true;
                    break;
                case DataChangedType.Module1:
                    {
                        if (CurrentProject.Phasage.SelectedEnvelope != null)
                        {
                            CurrentProject.Phasage.SelectedEnvelope.HasChanged = true;
                            var phases = CurrentProject.Phasage.GetPhasesForEnvelope(CurrentProject.Phasage.SelectedEnvelope);
                            // Shifted curves are also flagged when any phase of the selected
                            // envelope has no result yet. LaunchCalculation then receives that
                            // flag as its reload argument.
                            if (phases.Any(x => x.PhaseResult == null))
                            {
                                CurrentProject.Phasage.SelectedEnvelope.HasChangedShiftedCurves = true;
                            }
                        }

                        break;
                    }

                case DataChangedType.Cage:
                    {
                        CurrentProject.Cage.HasChanged = true;
                        CurrentProject.Phasage.Envelopes.ForEach(env =>
                        {
                            // A cage change keeps existing phase results but flags shifted curves
                            // on every envelope whose phases include one without a result.
                            if (CurrentProject.Phasage.GetPhasesForEnvelope(env).Any(phase => phase.PhaseResult == null))
                            {
                                env.HasChangedShiftedCurves = true;
                            }
                        });
                        break;
                    }
                case DataChangedType.Module1AndCage:
                    {
                        if (CurrentProject.Phasage.SelectedEnvelope != null)
                            CurrentProject.Phasage.SelectedEnvelope.HasChanged = true;
                        CurrentProject.Cage.HasChanged = true;
                        CurrentProject.Phasage.Envelopes.ForEach(env =>
                        {
                            if (CurrentProject.Phasage.GetPhasesForEnvelope(env).Any(phase => phase.PhaseResult == null))
                            {
                                env.HasChangedShiftedCurves = true;
                            }
                        });
                        break;
                    }

                case DataChangedType.Module1ShiftedCurves:
                    {
                        // The envelope flags are set only when an envelope is selected. The cage
                        // flag and the reload flags below are set in every case.
                        if (CurrentProject.Phasage.SelectedEnvelope != null)
                        {
                            CurrentProject.Phasage.Envelopes.ForEach(x =>
                            {
                                x.HasChanged = true;
                                x.HasChangedShiftedCurves = true;
                            });
                        }

                        CurrentProject.Cage.HasChanged = true;
                        // The page shown is skipped because CurrentViewModel.Refresh runs right
                        // after the switch. Only hidden pages are marked to reload later.
                        if (CurrentViewModel != PhasesEnvelopesViewModel)
                        {
                            PhasesEnvelopesViewModel.ToReload = true;
                        }

                        if (CurrentViewModel != PhasesEnvelopesSteelDesignViewModel)
                        {
                            PhasesEnvelopesSteelDesignViewModel.ToReload = true;
                            CircularSteelSectionsViewModel.ToReload = true;
                        }

                        break;
                    }

                case DataChangedType.PilePreliminaryDesign:
                    {
                        CurrentProject.CircularPreliminaryDesign.PilePreliminaryDesignHasChanged = true;
                        break;
                    }

                case DataChangedType.CircularPreliminaryDesignInteractionDiagram:
                    {
                        CurrentProject.CircularPreliminaryDesign.CircularPreliminaryDesignInteractionDiagramHasChanged =
                            true;
                        break;
                    }
                case DataChangedType.NoImpact:
                    return;
            }

            RaiseAllPropertyChanged();
            CurrentViewModel.Refresh();
            // ForceReload starts a calculation even when automatic calculation is off.
            // Module1ShiftedCurves and CircularPreliminaryDesignInteractionDiagram match neither
            // branch, so they start no calculation and reload no results here.
            if (optionFile.CalculateAutomatically || dataChangedMessage.ForceReload)
            {
                //Launch calculation
                if (dataChangedMessage.DataChangedType == DataChangedType.Module1
                    || dataChangedMessage.DataChangedType == DataChangedType.PilePreliminaryDesign)
                {
                    // The reload argument is the selected envelope's shifted-curve flag, or false
                    // when no envelope is selected.
                    LaunchCalculation(CurrentProject.Phasage.SelectedEnvelope?.HasChangedShiftedCurves ?? false);
                }

                else if (dataChangedMessage.DataChangedType == DataChangedType.Module1AllCases
                         || dataChangedMessage.DataChangedType == DataChangedType.Cage
                         || dataChangedMessage.DataChangedType == DataChangedType.All
                         || dataChangedMessage.DataChangedType == DataChangedType.Module1AndCage)
                {
                    LaunchCalculationModule2(CurrentProject.Phasage.SelectedEnvelope?.HasChangedShiftedCurves ?? false);
                }
            }
            else
            {
                // else needs to refresh current view
                var currentViewModel = CurrentViewModel;
                if (currentViewModel is IContainsResultViewModel containsResultVM)
                {
                    Task.Run(() => containsResultVM.ReloadResults());
                }
            }
        }

        /// <summary>
        /// The calculation last launched, until it has ended and its results are handed to the page shown.
        /// </summary>
        public Task Calculation { get; private set; } = Task.CompletedTask;

        /// <summary>
        /// Blocks the calling thread until the page shown has its previous results, then starts the
        /// module 2 calculation on a pool thread. The licence is checked inside the task, and
        /// without one only the error message is sent. _isCalculating is reset either way, then the
        /// page current at the end receives ReloadResults on the UI dispatcher.
        /// </summary>
        private void LaunchCalculationModule2(bool reload)
        {
            //wait previous calculation end
            (CurrentViewModel as IContainsResultViewModel)?.WaitForResults();

            _isCalculating = true;
            Calculation = Task.Run(async () =>
            {
                ILicenceProvider licenceProvider = ServiceLocator.Current.GetInstance<ILicenceProvider>();
                licenceProvider.LogIn();
                if (!licenceProvider.IsLoggedScage)
                {
                    ServiceLocator.Current.GetInstance<IMessenger>().Send(UserErrorMessage.NoLicenceErrorMessage);
                }
                else
                {
                    // ShowModule2 is read when the task runs and passes whether the section is
                    // rectangular.
                    await ServiceLocator.Current.GetInstance<IScageCalculationProvider>().CalculateModule2(reload, _context, ShowModule2);
                }

                _isCalculating = false;

                // CurrentViewModel is read after the calculation, so results go to the page shown
                // at that moment, which may differ from the page shown at launch.
                if (CurrentViewModel is IContainsResultViewModel containsResultVM)
                {
                    // To avoid BindingExpression path error: 'IsReadOnly'
                    Application.Current.Dispatcher.Invoke(() => containsResultVM.ReloadResults());
                }
            });
        }

        /// <summary>
        /// Follows the same steps as LaunchCalculationModule2, but calls Calculate on the
        /// calculation provider without the rectangular flag.
        /// </summary>
        private void LaunchCalculation(bool reload)
        {
            //wait previous calculation end
            if (CurrentViewModel is IContainsResultViewModel containsResultViewModel)
            {
                containsResultViewModel.WaitForResults();
            }

            _isCalculating = true;
            Calculation = Task.Run(async () =>
            {
                ILicenceProvider licenceProvider = ServiceLocator.Current.GetInstance<ILicenceProvider>();
                licenceProvider.LogIn();
                if (!licenceProvider.IsLoggedScage)
                {
                    ServiceLocator.Current.GetInstance<IMessenger>().Send(UserErrorMessage.NoLicenceErrorMessage);
                }
                else
                {
                    await ServiceLocator.Current.GetInstance<IScageCalculationProvider>().Calculate(reload, _context);
                }

                _isCalculating = false;

                // Copied into a local so that the type test and the dispatcher call use the same
                // page even if a switch happens meanwhile.
                IUndoableDataVm<IScageFile> currentViewModel = CurrentViewModel;

                if (currentViewModel is IContainsResultViewModel containsResultVM)
                {
                    // To avoid BindingExpression path error: 'IsReadOnly'
                    Application.Current.Dispatcher.Invoke(() => containsResultVM.ReloadResults());
                }
            });
        }

        /// <summary>
        /// Raising these names makes each binding reread its getter, which rebuilds and reruns the
        /// validators behind it. MainTitle, MenuVisibility and HeaderVisibility are not raised
        /// here; other paths raise them.
        /// </summary>
        private void RaiseAllPropertyChanged()
        {
            RaisePropertyChanged("HasEnvelopes");
            RaisePropertyChanged("ShowPhaseEnvelopeTab");
            RaisePropertyChanged("EnablePhaseEnvelopeTab");
            RaisePropertyChanged("ShowSteelSectionsTab");
            RaisePropertyChanged("EnableSteelSectionsTab");
            RaisePropertyChanged("ShowListingTab");
            RaisePropertyChanged("EnableListingTab");
            RaisePropertyChanged("ShowELSCheck");
            RaisePropertyChanged("EnableELSCheck");
            RaisePropertyChanged("EnableCageTabs");
            RaisePropertyChanged("EnableCageInputTab");
            RaisePropertyChanged("ShowModule2");
            RaisePropertyChanged("EnableCalculationDetailsTab");
            RaisePropertyChanged("ShowCalculationDetailsTab");
            RaisePropertyChanged("EnablePilePreliminaryDesignTab");
            RaisePropertyChanged("ShowPilePreliminaryDesignTab");
            RaisePropertyChanged("EnableInteractionDiagramGeneratorPreliminaryDesignTab");
            RaisePropertyChanged("ShowInteractionDiagramGeneratorPreliminaryDesignTab");

            RaisePropertyChanged("ProjectIcon");
            RaisePropertyChanged("MaterialsIcon");
            RaisePropertyChanged("ListingIcon");
            RaisePropertyChanged("CheckIcon");
            RaisePropertyChanged("CageEditorIcon");
            RaisePropertyChanged("PhasesEnvelopsIcon");
            RaisePropertyChanged("SteelSectionsIcon");
            RaisePropertyChanged("CircularPreliminaryDesignIcon");
            RaisePropertyChanged("CircularPreliminaryDesignInteractionDiagramIcon");

            RaisePropertyChanged("CurrentCaseName");
            RaisePropertyChanged("CurrentViewModel");
        }
    }
}
