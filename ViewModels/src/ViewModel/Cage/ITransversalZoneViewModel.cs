using GalaSoft.MvvmLight.Command;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using System.Collections.Generic;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Cage
{
    /// <summary>
    /// One transversal zone of a rectangular element. It holds the hoops, overlapping hoops,
    /// stirrups and cross ties of the zone, each list with its own add and remove commands.
    /// </summary>
    public interface ITransversalZoneViewModel : IDataViewModelBased, IViewModelBased, IValidationReport, IUndoableDataVm<IScageFile>
    {
        /// <summary>
        /// Height covered by the zone.
        /// </summary>
        Length Height { get; }

        /// <summary>
        /// Unité de longueur
        /// </summary>
        string LengthUnit { get; }

        /// <summary>
        /// Objet contenu dans le modèle de vue
        /// </summary>
        IRectangularTransversalZone TransversalZone { get; }

        #region Armatures

        /// <summary>
        /// Liste des cadres
        /// </summary>
        List<IHoopViewModel> HoopItems { get; }

        /// <summary>
        /// Liste des cadres supérieur
        /// </summary>
        List<IHoopViewModel> OverlappingHoopItems { get; }

        /// <summary>
        /// Liste des étriers
        /// </summary>
        List<IStirrupViewModel> StirrupItems { get; }

        /// <summary>
        /// Liste des épingles
        /// </summary>
        List<ICrossTieViewModel> CrossTieItems { get; }

        /// <summary>
        /// Commande pour supprimer un étrier
        /// </summary>
        RelayCommand<IStirrupViewModel> RemoveStirrupCommand { get; }

        /// <summary>
        /// Commande pour supprimer une épingle
        /// </summary>
        RelayCommand<ICrossTieViewModel> RemoveCrossTieCommand { get; }

        /// <summary>
        /// Commande pour supprimer un cadre supérieur
        /// </summary>
        RelayCommand<IHoopViewModel> RemoveOverlappingHoopCommand { get; }

        /// <summary>
        /// Commande pour supprimer un cadre
        /// </summary>
        RelayCommand<IHoopViewModel> RemoveHoopCommand { get; }

        /// <summary>
        /// Commande pour ajouter un cadre supérieur
        /// </summary>
        RelayCommand AddOverlappingHoopCommand { get; }

        /// <summary>
        /// Commande pour ajouter un cadre inférieur
        /// </summary>
        RelayCommand AddHoopCommand { get; }

        /// <summary>
        /// Commande pour ajouter un étrier
        /// </summary>
        RelayCommand AddStirrupCommand { get; }

        /// <summary>
        /// Commande pour ajouter une épingle
        /// </summary>
        RelayCommand AddCrossTieCommand { get; }

        /// <summary>
        /// Texte contentant le nombre de niveaux
        /// </summary>
        string LevelsCountText { get; }

        /// <summary>
        /// Ajoute un cadre supérieur
        /// </summary>
        void AddOverlappingHoop();

        /// <summary>
        /// Ajoute un cadre
        /// </summary>
        void AddHoop();

        /// <summary>
        /// Ajoute un étrier
        /// </summary>
        void AddStirrup();

        /// <summary>
        /// Ajoute une épingle
        /// </summary>
        void AddCrossTie();

        #endregion

        /// <summary>
        /// Action demandant le rafraichissement du résultat
        /// </summary>
        void RefreshResults();
    }
}
