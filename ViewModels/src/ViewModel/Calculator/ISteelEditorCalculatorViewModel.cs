using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Calculator
{
    /// <summary>
    /// Steel editor of the calculator.
    /// </summary>
    public interface ISteelEditorCalculatorViewModel : ISteelEditorViewModel
    {
    }
}
