using System.Threading.Tasks;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.PhaseEnvelope;
using ViewModels.ViewModel.Shared.Rectangular;

namespace ViewModels.ViewModel.CalculationDetails
{
    /// <summary>
    /// Modèle de vue Détail du calcul
    /// </summary>
    public interface ICalculationDetailsViewModel :IPhasesEnvelopesBasedViewModel, IContainsResultViewModel
    {
        /// <summary>
        /// Modèle de vue dessin picker
        /// </summary>
        IGraphicalPickerViewModel GraphicalPickerViewModel { get; } 
        
        /// <summary>
        /// Modèle de vue du résultat du calcul dessiner le graph a courbature
        /// </summary>
        ICalculationDetailsDesignGraphCardViewModel CalculatorResultsCardViewModel { get; }
        
        /// <summary>
        /// Modèle de vue de l'armateur
        /// </summary>
        IRectangularDesignViewModel Design { get; }

        /// <summary>
        /// Méthode asynchrone effectué lorsqu'une propriété du modèle change
        /// </summary>
        /// <returns>Tâche asynchrone</returns>
        Task OnDataChanged();
    }
}
