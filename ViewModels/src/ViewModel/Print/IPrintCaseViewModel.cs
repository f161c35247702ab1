/*
 * Declares the print settings for one case: the case and its name, plus one boolean flag for each
 * printable section. It also carries a callback for data changes and the undoable data contract
 * over IScageFile.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Cases;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.Print
{
    public interface IPrintCaseViewModel : IViewModelBased, IUndoableDataVm<IScageFile>
    {
        /// <summary>
        /// The action is settable, so the owner decides what runs when data changes. This interface
        /// does not say when the action is raised.
        /// </summary>
        System.Action OnDataChanged { get; set; }
        bool IsCaseToPrint { get; }
        string CaseName { get; }
        bool IsRectangular { get; }
        IScageCase Case { get; }
        /// <summary>
        /// The flags from GeneralData through CrossSectionDetails have no setters here, so they can
        /// only change through the implementing class.
        /// </summary>
        bool GeneralData { get; }
        bool BehavioralLaw { get; }
        bool PartialFactors { get; }
        bool EnvelopesList { get; }
        bool PhaseDesignGraph { get; }
        bool PhaseDesignTable { get; }
        bool PhaseDesignSteelGraph { get; }
        bool PhaseDesignSteelTable { get; }
        bool CrossSectionDetails { get; }
        /// <summary>
        /// The flags from Mod2Sections through PilePreliminaryDesign have setters, so a bound view
        /// or a caller can switch them directly.
        /// </summary>
        bool Mod2Sections { get; set; }
        bool Mod2Graphs { get; set; }
        bool Mod2Elevation { get; set; }
        bool CageUlsChecks { get; set; }
        bool CageSlsChecks { get; set; }
        bool CageComposition { get; set; }
        bool CircularElevation { get; set; }
        bool AvailableSectionsGraphs { get; set; }
        bool UlsResult { get; set; }
        bool SlsResult { get; set; }
        bool InteractionDiagramGenerator { get; set; }
        bool PilePreliminaryDesign { get; set; }
    }
}
