namespace ViewModels.ViewModel.Listing.RectangularCage
{
    /// <summary>
    /// Listing of one rectangular cage element.
    /// </summary>
    public interface IRectangularElementListingViewModel : IElementListingViewModel
    {
    }
}
