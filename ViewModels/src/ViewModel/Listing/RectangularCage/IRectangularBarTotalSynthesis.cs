namespace ViewModels.ViewModel.Listing.RectangularCage
{
    /// <summary>
    /// Bar totals of a rectangular cage.
    /// </summary>
    public interface IRectangularBarTotalSynthesis : IBarTotalSynthesis
    {
    }
}
