using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Calculator
{
    /// <summary>
    /// Design chart card of the calculator.
    /// </summary>
    public interface ICalculatorDesignGraphCardViewModel : IDesignGraphCardViewModel
    {
    }
}
