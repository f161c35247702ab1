using ViewModels.ViewModel.CircularCage;

namespace ViewModels.ViewModel.CircularSteelSections
{
    /// <summary>
    /// Transversal zone of the circular steel sections tab.
    /// </summary>
    public interface ISteelSectionsCircularTransversalZoneViewModel : ICircularTransversalZoneViewModel
    {
    }
}
