using System.Windows.Media;

namespace ViewModels.ViewModel.Cage
{
    /// <summary>
    /// Interface contenant les messages de validation de l'état de validation d'un objet
    /// </summary>
    public interface IValidationReport
    {
        /// <summary>
        /// Messages d'erreur
        /// </summary>
        string Errors { get; }

        /// <summary>
        /// Couleur associé aux erreurs
        /// </summary>
        Brush ErrorColor { get; }

        /// <summary>
        /// Indique si l'objet est valide
        /// </summary>
        bool IsValid { get; }
    }
}
