/*
 * Gathers a rectangular cage listing into element listings, a bar total synthesis and a cage
 * synthesis, with millimetre, metre and mass unit labels.
 */
using ScageBusinessLibrary;
using System.Collections.Generic;
using SydeNo.ViewModels;
using UnitsNet;

namespace ViewModels.ViewModel.Listing.RectangularCage
{
    public interface IModule2ListingViewModel : IViewModelBased, IUndoableDataVm<IScageFile>
    {
        List<IRectangularElementListingViewModel> ElementListingItems { get; }
        IBarTotalSynthesis BarTotalSynthesis { get; }
        ICageSynthesis CageSynthesis { get; }
        string MillimeterLengthUnit { get; }
        string MeterLengthUnit { get; }
        string MassUnit { get; }
    }
}
