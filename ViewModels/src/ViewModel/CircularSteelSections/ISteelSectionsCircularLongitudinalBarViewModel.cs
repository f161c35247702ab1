using ViewModels.ViewModel.CircularCage;

namespace ViewModels.ViewModel.CircularSteelSections
{
    /// <summary>
    /// Longitudinal bar set of the circular steel sections tab.
    /// </summary>
    public interface ISteelSectionsCircularLongitudinalBarViewModel : ICircularLongitudinalBarViewModel
    {
    }
}
