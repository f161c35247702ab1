using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.CalculationDetails
{
    /// <summary>
    /// Design chart card of the calculation details page.
    /// </summary>
    public interface ICalculationDetailsDesignGraphCardViewModel : IDesignGraphCardViewModel
    {
    }
}
