using ViewModels.ViewModel.CircularCage;

namespace ViewModels.ViewModel.CircularSteelSections
{
    /// <summary>
    /// Longitudinal bar wizard of the circular steel sections tab.
    /// </summary>
    public interface ISteelSectionsLongitudinalBarWizardViewModel : ILongitudinalBarWizardViewModel
    {
    }
}
