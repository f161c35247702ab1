using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Calculator
{
    /// <summary>
    /// Section geometry editor of the calculator.
    /// </summary>
    public interface IGeometryEditorCalculatorViewModel : IGeometryEditorViewModel
    {
    }
}
