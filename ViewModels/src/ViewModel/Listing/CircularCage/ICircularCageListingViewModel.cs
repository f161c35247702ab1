using System.Collections.Generic;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.Listing.CircularCage
{
    /// <summary>
    /// Listing for circular cages: one listing per element, with bar and cage totals and the
    /// elevation drawing.
    /// </summary>
    public interface ICircularCageListingViewModel : IViewModelBased, IUndoableDataVm<IScageFile>
    {
        List<IElementListingViewModel> ElementListingItems { get; }
        IBarTotalSynthesis BarTotalSynthesis { get; }
        ICageSynthesis CageSynthesis { get; }
        string MillimeterLengthUnit { get; }
        string MeterLengthUnit { get; }
        string MassUnit { get; }
        IDrawingService<ICircularCage, IScageProject> ElevationDrawingService { get; }
    }
}
