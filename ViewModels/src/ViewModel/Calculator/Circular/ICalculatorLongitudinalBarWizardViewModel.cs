using ViewModels.ViewModel.CircularCage;

namespace ViewModels.ViewModel.Calculator.Circular
{
    /// <summary>
    /// Longitudinal bar wizard of the calculator's circular section.
    /// </summary>
    public interface ICalculatorLongitudinalBarWizardViewModel : ILongitudinalBarWizardViewModel
    {
    }
}
