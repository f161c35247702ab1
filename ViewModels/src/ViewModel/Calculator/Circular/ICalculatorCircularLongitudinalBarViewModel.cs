using ViewModels.ViewModel.CircularCage;

namespace ViewModels.ViewModel.Calculator.Circular
{
    /// <summary>
    /// Longitudinal bar set of the calculator's circular section.
    /// </summary>
    public interface ICalculatorCircularLongitudinalBarViewModel : ICircularLongitudinalBarViewModel
    {
    }
}
