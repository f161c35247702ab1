using ViewModels.ViewModel.CircularCage;

namespace ViewModels.ViewModel.Calculator.Circular
{
    /// <summary>
    /// Positioned bar of the calculator's circular section.
    /// </summary>
    public interface ICalculatorPositionedBarTypeViewModel : IPositionedBarTypeViewModel
    {
    }
}
