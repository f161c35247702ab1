using ViewModels.ViewModel.Shared.Rectangular;

namespace ViewModels.ViewModel.Calculator.Rectangular
{
    /// <summary>
    /// Rectangular design lines of the calculator.
    /// </summary>
    public interface ICalculatorRectangularDesignViewModel : IRectangularDesignViewModel
    {
    }
}
