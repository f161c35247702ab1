using ViewModels.ViewModel.CircularCage;

namespace ViewModels.ViewModel.Calculator.Circular
{
    /// <summary>
    /// Transversal zone of the calculator's circular section.
    /// </summary>
    public interface ICalculatorCircularTransversalZoneViewModel : ICircularTransversalZoneViewModel
    {
    }
}
