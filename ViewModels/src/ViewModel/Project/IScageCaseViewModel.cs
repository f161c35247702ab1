/*
 * Declares the view model for one case. It wraps an IScageCase with settable name, description,
 * section type, favorite flag, project and work width, and exposes both the rectangular and the
 * circular geometry wrappers.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Cases;
using ScageBusinessLibrary.Options;
using System.Collections.ObjectModel;
using SydeNo.ViewModels;
using ViewModels.ObservableModels;

namespace ViewModels.ViewModel.Project
{
    public interface IScageCaseViewModel : IUndoableDataVm<IScageFile>, IViewModelBased
    {
        IScageCase Case { get; }
        IObservableRectangularSectionGeometry RectangularGeometry { get; }
        IObservableCircularSectionGeometry CircularGeometry { get; }
        string Name { get; set; }
        string Description { get; set; }
        WallSectionType SectionType { get; set; }
        /// <summary>
        /// IsRectangular has no setter, while SectionType, just above, is settable.
        /// </summary>
        bool IsRectangular { get; }
        bool IsFavorite { get; set; }
        IScageProject ScageProject { get; set; }
        /// <summary>
        /// IsCurrent has no setter here, so this contract cannot make a case current.
        /// </summary>
        bool IsCurrent { get; }
        EnumWorkWidth WorkWidth { get; set; }
        /// <summary>
        /// WorkWidths is read-only, but as an ObservableCollection its contents can still change
        /// under a bound view.
        /// </summary>
        ObservableCollection<EnumWorkWidth> WorkWidths { get; }
    }
}
