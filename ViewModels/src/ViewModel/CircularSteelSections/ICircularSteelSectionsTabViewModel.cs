/*
 * Declares the circular steel sections tab. It holds a circular cage editor, an elevation drawing
 * service over ICircularCage and IScageProject, and result graphs, each an
 * IGraphWithTableViewModel. Most graphs are paired with a read-only Show flag. These cover
 * mobilised flexural and shear stress, axial forces, combined M and V, longitudinal and
 * transversal steel sections, SLS stress, tensile steel stress, concrete compressive stress and
 * cracking. The interaction diagram has no flag, and a section SLS stress drawing service
 * completes the output.
 */
using ScageBusinessLibrary;
using Providers.DrawingService.CircularSection;
using ScageBusinessLibrary.CircularCage;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using WPFLocalizeExtension.Engine;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results.Circular;

using ScageBusinessLibrary.Options;

namespace ViewModels.ViewModel.CircularSteelSections
{
    public interface ICircularSteelSectionsTabViewModel : IPhasesEnvelopesBasedViewModel, IContainsResultViewModel, IUndoableDataVm<IScageFile>
    {

        ViewModel.CircularCage.ICircularCageEditorViewModel CircularCageEditor { get; set; }

        /// <summary>
        /// Has a setter, unlike the section SLS stress drawing service, which is read-only.
        /// </summary>
        IDrawingService<ICircularCage, IScageProject> ElevationDrawingService { get; set; }

        bool ShowTauFlexuralMobilised { get; }

        IGraphWithTableViewModel TauFlexuralMobilised { get; }

        bool ShowAxialForces { get; }

        IGraphWithTableViewModel AxialForces { get; }

        bool ShowMCombined { get; }

        IGraphWithTableViewModel MCombined { get; }

        bool ShowTauShearMobilised { get; }

        IGraphWithTableViewModel TauShearMobilised { get; }

        bool ShowVCombined { get; }

        IGraphWithTableViewModel VCombined { get; }

        bool ShowLongitudinalSteelSection { get; }

        IGraphWithTableViewModel LongitudinalSteelSection { get; }

        bool ShowTransversalSteelSection { get; }

        IGraphWithTableViewModel TransversalSteelSection { get; }

        /// <summary>
        /// Exposed without a Show flag, unlike the other graphs.
        /// </summary>
        IGraphWithTableViewModel InteractionDiagramOxyModel { get; }

        bool ShowSlsStresDiagram { get; }

        IGraphWithTableViewModel SlsStresDiagramOxyModel { get; }

        bool ShowTensileSteelStress { get; }

        IGraphWithTableViewModel TensileSteelStress { get; }

        bool ShowConcreteCompressiveStress { get; }

        IGraphWithTableViewModel ConcreteCompressiveStress { get; }

        bool ShowCircularSlsCrack { get; }

        IGraphWithTableViewModel CircularSlsCrack { get; }

        ICircularCageSectionGeometrySlsStressDrawingService SectionGeometrySlsStressDrawingService { get; }
    }
}
