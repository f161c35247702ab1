namespace ViewModels.ViewModel.Listing.CircularCage
{
    /// <summary>
    /// Listing of one circular cage element.
    /// </summary>
    public interface ICircularElementListingViewModel : IElementListingViewModel
    {
    }
}
