using ViewModels.ViewModel.Data;

namespace ViewModels.ViewModel.Calculator.Rectangular
{
    /// <summary>
    /// One rectangular design line of the calculator.
    /// </summary>
    public interface ICalculatorRectangularLineDesignViewModel : IRectangularLineDesignViewModel
    {
    }
}
