/*
 * Declares the geometry editor card. It exposes the rectangular and the circular geometry wrappers
 * together, plus a read-only thickness text.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using SydeNo.ViewModels;
using ViewModels.ObservableModels;
using ViewModels.Shared;
using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Shared
{
    public interface IGeometryEditorViewModel : IDataViewModelBased, IViewModelBased, ICard, ILayoutableItem, IUndoableDataVm<IScageFile>
    {
        IObservableRectangularSectionGeometry RectangularGeometry { get; }
        IObservableCircularSectionGeometry CircularGeometry { get; }
        string ThicknessText { get; }
    }
}
