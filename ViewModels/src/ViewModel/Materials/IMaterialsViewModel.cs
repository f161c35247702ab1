/*
 * Composes the materials screen from child view models for partial factors, concrete and steel
 * editing, stress curves and the standard annex. It also acts as a drag-and-drop target through
 * IDropTarget and as an ILayoutContainer.
 */
using CommonServiceLocator;
using GongSolutions.Wpf.DragDrop;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using System.Windows;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.Materials
{
    public interface IMaterialsViewModel : IViewModelBased, ILayoutContainer, IDropTarget, IUndoableDataVm<IScageFile>
    {
        #region Properties

        IPartialFactorMaterialsViewModel PartialFactors { get; }

        IConcreteEditorMaterialsViewModel ConcreteEditor { get; }

        ISteelEditorMaterialsViewModel SteelEditor { get; }

        IStressesCurvesViewModel StressesCharts { get; }

        IStandardAnnexMaterialsViewModel StandardAnnex { get; }

        /// <summary>
        /// Read-only, so validity can only be reported through this interface, never forced.
        /// </summary>
        bool IsValid { get; }

        #endregion
    }
}
