/*
 * Binds the print choices of one case for the print wizard: each option reads and writes a flag in
 * the case's PrintParameters or in its rectangular, circular or circular preliminary design group.
 * A setter stores the flag directly, with no undo entry and no property-change notification, then
 * calls the OnDataChanged action the wizard hands in and sends a NoImpact data-changed message.
 * Layout flags derived from the case's calculation parameters tell which groups of options apply,
 * and Refresh raises a notification for every property so the view re-reads them all.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Cases;
using System;
using System.Printing;
using SydeNo.ViewModels;
using Providers.Validation.ModelValidation;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using System.Xml.Xsl;
using ScageBusinessLibrary.Options;
using SydeNo.Licence;
using SydeNo.ModelUtils;
using ScageBusinessLibrary.CalcParameters;
using ViewModels.Messages;

namespace ViewModels.ViewModel.Print
{
    public class PrintCaseViewModel : UndoableDataVm<IScageFile>, IPrintCaseViewModel
    {
        /// <summary>
        /// The base receives a file from the service locator only in design mode and null
        /// otherwise; PrintWizardViewModel.Update supplies the file afterwards through SetDatas.
        /// Every option reads the case given here, not the file's current case.
        /// </summary>
        public PrintCaseViewModel(IScageCase scageCase) : base(ViewModelBase.IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
        {
            Case = scageCase;
        }

        public IScageCase Case { get; }

        /// <summary>
        /// Set by the wizard after construction and whenever the wizard's own OnDataChanged is
        /// assigned; the null-conditional calls in the setters do nothing while it is unset.
        /// </summary>
        public System.Action OnDataChanged { get; set; }

        /// <summary>
        /// Constant true, so it hides nothing by itself; Refresh still raises it with the others.
        /// </summary>
        public bool ShowModule2 => true;

        /// <summary>
        /// Looks at the section type only, so a rectangular case counts as rectangular whatever its
        /// project type.
        /// </summary>
        public bool IsRectangular => Case.ScageProject.CalculationParameters.SectionType == WallSectionType.Rectangular;

        /// <summary>
        /// Only the Circular plus DetailedDesign combination counts here. A circular wall with
        /// another project type falls to IsCircularPrelim or to neither.
        /// </summary>
        public bool IsCircularDetailed => Case.ScageProject.CalculationParameters.SectionType == WallSectionType.Circular &&
                                          Case.ScageProject.CalculationParameters.ProjectType == ProjectType.DetailedDesign;

        /// <summary>
        /// At most one of IsRectangular, IsCircularDetailed and IsCircularPrelim is true for a
        /// case, since each needs a different section type or project type; a circular case in
        /// preliminary design gives false, false and true, and HasEnvelope is then false.
        /// </summary>
        public bool IsCircularPrelim => Case.ScageProject.CalculationParameters.SectionType == WallSectionType.Circular &&
                                        Case.ScageProject.CalculationParameters.ProjectType == ProjectType.PreliminaryDesign;

        /// <summary>
        /// This is true for the rectangular (Rectangular) and circular detailed layouts and false
        /// for circular preliminary.
        /// </summary>
        public bool HasEnvelope => (IsRectangular || IsCircularDetailed);

        #region General printing parameters

        public string CaseName => Case.Name;

        /// <summary>
        /// PrintWizardViewModel.Print prints only the cases whose flag is true here, in the order
        /// of its Cases list.
        /// </summary>
        public bool IsCaseToPrint
        {
            get => Case.PrintParameters.IsCaseToPrint;
            set
            {
                Case.PrintParameters.IsCaseToPrint = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        #endregion

        #region Module 1.0 parameters

        /// <summary>
        /// When true, Sections prints the case view of the project page and the materials standard
        /// annex, concrete editor and steel editor.
        /// </summary>
        public bool GeneralData
        {
            get => Case.PrintParameters.GeneralData;
            set
            {
                Case.PrintParameters.GeneralData = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        /// <summary>
        /// When true, Sections prints the stress charts of the materials page.
        /// </summary>
        public bool BehavioralLaw
        {
            get => Case.PrintParameters.BehavioralLaw;
            set
            {
                Case.PrintParameters.BehavioralLaw = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        /// <summary>
        /// When true, Sections prints the partial factors of the materials page.
        /// </summary>
        public bool PartialFactors
        {
            get => Case.PrintParameters.PartialFactors;
            set
            {
                Case.PrintParameters.PartialFactors = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        /// <summary>
        /// Printed only while the phases and envelopes tab is both shown and enabled in the main
        /// view model; the same holds for the two options below.
        /// </summary>
        public bool EnvelopesList
        {
            get => Case.PrintParameters.EnvelopesList;
            set
            {
                Case.PrintParameters.EnvelopesList = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        /// <summary>
        /// Prints one graph for each phases and envelopes graph whose own show flag is on.
        /// </summary>
        public bool PhaseDesignGraph
        {
            get => Case.PrintParameters.PhaseDesignGraph;
            set
            {
                Case.PrintParameters.PhaseDesignGraph = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        /// <summary>
        /// Prints the table rows behind the same graphs that PhaseDesignGraph selects.
        /// </summary>
        public bool PhaseDesignTable
        {
            get => Case.PrintParameters.PhaseDesignTable;
            set
            {
                Case.PrintParameters.PhaseDesignTable = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        /// <summary>
        /// Kept in the rectangular group, yet Sections also reads it for non-rectangular cases,
        /// where it selects the circular steel section graphs; both uses need the steel sections
        /// tab shown and enabled.
        /// </summary>
        public bool PhaseDesignSteelGraph
        {
            get => Case.PrintParameters.RectangularPrintParameters.PhaseDesignSteelGraph;
            set
            {
                Case.PrintParameters.RectangularPrintParameters.PhaseDesignSteelGraph = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        /// <summary>
        /// Like the graph option above, it serves both the rectangular and the circular steel
        /// section tables.
        /// </summary>
        public bool PhaseDesignSteelTable
        {
            get => Case.PrintParameters.RectangularPrintParameters.PhaseDesignSteelTable;
            set
            {
                Case.PrintParameters.RectangularPrintParameters.PhaseDesignSteelTable = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        #endregion

        #region Module 2.0 parameters

        /// <summary>
        /// Prints the calculation details page when its tab is shown and enabled.
        /// </summary>
        public bool CrossSectionDetails
        {
            get => Case.PrintParameters.RectangularPrintParameters.CrossSectionDetails;
            set
            {
                Case.PrintParameters.RectangularPrintParameters.CrossSectionDetails = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        /// <summary>
        /// Prints the cage editor view of the module 2 page.
        /// </summary>
        public bool Mod2Sections
        {
            get => Case.PrintParameters.RectangularPrintParameters.Mod2Sections;
            set
            {
                Case.PrintParameters.RectangularPrintParameters.Mod2Sections = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        /// <summary>
        /// Prints the longitudinal and transversal cage graphs, always both together.
        /// </summary>
        public bool Mod2Graphs
        {
            get => Case.PrintParameters.RectangularPrintParameters.Mod2Graphs;
            set
            {
                Case.PrintParameters.RectangularPrintParameters.Mod2Graphs = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        /// <summary>
        /// Prints the cage drawing 450 units high across the content width.
        /// </summary>
        public bool Mod2Elevation
        {
            get => Case.PrintParameters.RectangularPrintParameters.Mod2Elevation;
            set
            {
                Case.PrintParameters.RectangularPrintParameters.Mod2Elevation = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        /// <summary>
        /// Prints the module 2 ULS checks page when module 2 is shown and the cage tabs are
        /// enabled.
        /// </summary>
        public bool CageUlsChecks
        {
            get => Case.PrintParameters.RectangularPrintParameters.CageUlsChecks;
            set
            {
                Case.PrintParameters.RectangularPrintParameters.CageUlsChecks = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        /// <summary>
        /// Prints the module 2 checks page; it is gated on the ELS check being shown and enabled
        /// rather than on module 2.
        /// </summary>
        public bool CageSlsChecks
        {
            get => Case.PrintParameters.RectangularPrintParameters.CageSlsChecks;
            set
            {
                Case.PrintParameters.RectangularPrintParameters.CageSlsChecks = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        #endregion

        #region Circular prelim parameters

        /// <summary>
        /// Kept in the circular group, yet Sections prints the rectangular listing for rectangular
        /// cases and the circular listing otherwise.
        /// </summary>
        public bool CageComposition
        {
            get => Case.PrintParameters.CircularPrintParameters.CageComposition;
            set
            {
                Case.PrintParameters.CircularPrintParameters.CageComposition = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        /// <summary>
        /// Read only in the non-rectangular steel sections branch, where the elevation drawing is
        /// printed 400 units high.
        /// </summary>
        public bool CircularElevation
        {
            get => Case.PrintParameters.CircularPrintParameters.CircularElevation;
            set
            {
                Case.PrintParameters.CircularPrintParameters.CircularElevation = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        /// <summary>
        /// Prints the longitudinal and transversal available section graphs, each only when the
        /// steel section is retained and its show flag is on.
        /// </summary>
        public bool AvailableSectionsGraphs
        {
            get => Case.PrintParameters.CircularPrintParameters.AvailableSectionsGraphs;
            set
            {
                Case.PrintParameters.CircularPrintParameters.AvailableSectionsGraphs = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        /// <summary>
        /// Prints the pile ULS interaction diagram only when its show flag is on; SlsResult does
        /// the same for the SLS diagram.
        /// </summary>
        public bool UlsResult
        {
            get => Case.PrintParameters.CircularPrintParameters.UlsResult;
            set
            {
                Case.PrintParameters.CircularPrintParameters.UlsResult = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        public bool SlsResult
        {
            get => Case.PrintParameters.CircularPrintParameters.SlsResult;
            set
            {
                Case.PrintParameters.CircularPrintParameters.SlsResult = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        #endregion

        #region Circular detailed parameters

        /// <summary>
        /// Prints the interaction diagram generator page when its tab is shown; no enable flag is
        /// checked for it.
        /// </summary>
        public bool InteractionDiagramGenerator
        {
            get => Case.PrintParameters.CircularPreliminaryDesignPrintParameters.InteractionDiagramGenerator;
            set
            {
                Case.PrintParameters.CircularPreliminaryDesignPrintParameters.InteractionDiagramGenerator = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        /// <summary>
        /// Prints the pile preliminary design page itself; this option or either result option
        /// makes Sections prepare that page.
        /// </summary>
        public bool PilePreliminaryDesign
        {
            get => Case.PrintParameters.CircularPreliminaryDesignPrintParameters.PilePreliminaryDesign;
            set
            {
                Case.PrintParameters.CircularPreliminaryDesignPrintParameters.PilePreliminaryDesign = value;
                OnDataChanged?.Invoke();

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.NoImpact));
            }
        }

        #endregion

        /// <summary>
        /// The setters raise no notifications, so a change made in the model behind any of these
        /// properties reaches bound views only through this method.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            RaisePropertyChanged(nameof(CaseName));
            RaisePropertyChanged(nameof(IsCaseToPrint));
            RaisePropertyChanged(nameof(ShowModule2));
            RaisePropertyChanged(nameof(IsRectangular));
            RaisePropertyChanged(nameof(IsCircularDetailed));
            RaisePropertyChanged(nameof(IsCircularPrelim));
            RaisePropertyChanged(nameof(HasEnvelope));
            RaisePropertyChanged(nameof(GeneralData));
            RaisePropertyChanged(nameof(BehavioralLaw));
            RaisePropertyChanged(nameof(PartialFactors));
            RaisePropertyChanged(nameof(EnvelopesList));
            RaisePropertyChanged(nameof(PhaseDesignGraph));
            RaisePropertyChanged(nameof(PhaseDesignTable));
            RaisePropertyChanged(nameof(PhaseDesignSteelGraph));
            RaisePropertyChanged(nameof(PhaseDesignSteelTable));
            RaisePropertyChanged(nameof(CrossSectionDetails));
            RaisePropertyChanged(nameof(Mod2Sections));
            RaisePropertyChanged(nameof(Mod2Graphs));
            RaisePropertyChanged(nameof(Mod2Elevation));
            RaisePropertyChanged(nameof(Mod2Sections));
            RaisePropertyChanged(nameof(CageUlsChecks));
            RaisePropertyChanged(nameof(CageSlsChecks));
            RaisePropertyChanged(nameof(CageComposition));
            RaisePropertyChanged(nameof(CircularElevation));
            RaisePropertyChanged(nameof(AvailableSectionsGraphs));
            RaisePropertyChanged(nameof(UlsResult));
            RaisePropertyChanged(nameof(SlsResult));
            RaisePropertyChanged(nameof(PilePreliminaryDesign));
            RaisePropertyChanged(nameof(InteractionDiagramGenerator));
        }
    }
}
