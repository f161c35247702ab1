using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Calculator
{
    /// <summary>
    /// One partial factor row of the calculator.
    /// </summary>
    public interface IPartialFactorLineCalculatorViewModel : IPartialFactorLineViewModel
    {
    }
}
