using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Calculator
{
    /// <summary>
    /// Partial factor card of the calculator, reading the calculator's own wall material.
    /// </summary>
    public interface IPartialFactorCalculatorViewModel : IPartialFactorViewModel
    {
    }
}
