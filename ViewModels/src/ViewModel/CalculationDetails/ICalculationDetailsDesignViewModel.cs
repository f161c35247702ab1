using ViewModels.ViewModel.Shared.Rectangular;

namespace ViewModels.ViewModel.CalculationDetails
{
    /// <summary>
    /// Rectangular design lines of the calculation details page.
    /// </summary>
    public interface ICalculationDetailsDesignViewModel : IRectangularDesignViewModel
    {
    }
}
