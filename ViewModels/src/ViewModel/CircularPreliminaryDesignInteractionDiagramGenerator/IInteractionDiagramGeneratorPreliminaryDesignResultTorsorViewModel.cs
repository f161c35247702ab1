using ViewModels.ViewModel.CircularPreliminaryDesign;

namespace ViewModels.ViewModel.CircularPreliminaryDesignInteractionDiagramGenerator
{
    /// <summary>
    /// Load line of the interaction diagram generator's results.
    /// </summary>
    public interface IInteractionDiagramGeneratorPreliminaryDesignResultTorsorViewModel : IPilePreliminaryDesignTorsorViewModel
    {
    }
}
