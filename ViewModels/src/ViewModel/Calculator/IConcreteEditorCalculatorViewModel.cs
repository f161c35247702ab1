using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Calculator
{
    /// <summary>
    /// Concrete editor of the calculator.
    /// </summary>
    public interface IConcreteEditorCalculatorViewModel : IConcreteEditorViewModel
    {
    }
}
