namespace ViewModels.ViewModel.Listing.CircularCage
{
    /// <summary>
    /// Bar totals of a circular cage.
    /// </summary>
    public interface ICircularBarTotalSynthesis : IBarTotalSynthesis
    {
    }
}
