/*
 * A titled listing: a title plus its list of element rows.
 */
using System.Collections.Generic;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.Listing
{
    public interface IElementListingViewModel
    {
        string ListingTitle { get; }

        List<IElementListingLine> Lines { get; }
    }
}
