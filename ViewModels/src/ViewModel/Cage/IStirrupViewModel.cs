using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using System.Collections.Generic;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Cage
{
    /// <summary>
    /// Stirrup inside a transversal zone. Like the cross tie, it exposes a width and no height.
    /// </summary>
    public interface IStirrupViewModel : IDataViewModelBased, IViewModelBased, IUndoableDataVm<IScageFile>
    {
        /// <summary>
        /// Width of the stirrup.
        /// </summary>
        Length Width { get; }
        /// <summary>
        /// Steel area the stirrup provides, given in AreaUnit.
        /// </summary>
        Area AvailableSection { get; }

        /// <summary>
        /// Code du type d'armature sélectionné
        /// </summary>
        string BarType { get; set; }

        /// <summary>
        /// Unité de longueur
        /// </summary>
        string LengthUnit { get; }

        /// <summary>
        /// Unité de longueur
        /// </summary>
        string AreaUnit { get; }

        /// <summary>
        /// Liste des types de repliages
        /// </summary>
        List<string> Foldings { get; set; }

        /// <summary>
        /// Objet contenu dans le modèle de vue
        /// </summary>
        IStirrup Stirrup { get; }

        /// <summary>
        /// Repliage courant
        /// </summary>
        string Folding { get; set; }

        /// <summary>
        /// Code de position de l'armature
        /// </summary>
        string PositionCode { get; set; }

        /// <summary>
        /// Action demandant le rafraichissement des résultats
        /// </summary>
        void RefreshResults();
    }
}
