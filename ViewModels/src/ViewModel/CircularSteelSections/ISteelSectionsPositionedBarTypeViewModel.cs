using ViewModels.ViewModel.CircularCage;

namespace ViewModels.ViewModel.CircularSteelSections
{
    /// <summary>
    /// Positioned bar of the circular steel sections tab.
    /// </summary>
    public interface ISteelSectionsPositionedBarTypeViewModel : IPositionedBarTypeViewModel
    {
    }
}
