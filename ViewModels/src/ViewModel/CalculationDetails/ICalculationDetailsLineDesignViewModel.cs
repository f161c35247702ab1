using ViewModels.ViewModel.Data;

namespace ViewModels.ViewModel.CalculationDetails
{
    /// <summary>
    /// One rectangular design line of the calculation details page.
    /// </summary>
    public interface ICalculationDetailsLineDesignViewModel : IRectangularLineDesignViewModel
    {
    }
}
