using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Calculator
{
    /// <summary>
    /// Standard annex selector of the calculator.
    /// </summary>
    public interface IStandardAnnexCalculatorViewModel : IStandardAnnexViewModel
    {
    }
}
