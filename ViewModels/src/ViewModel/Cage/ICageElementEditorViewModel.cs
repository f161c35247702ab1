using Common;
using GalaSoft.MvvmLight.Command;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using System;
using System.Collections.Generic;
using SydeNo.InteractiveDrawing.Utils;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;
using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Cage
{
    /// <summary>
    /// Editor for one element of a rectangular cage. It owns the longitudinal bars, the transversal
    /// zones, the custom levels and the drawing, and reports validation through IValidationReport.
    /// </summary>
    public interface ICageElementEditorViewModel : IDataViewModelBased, IViewModelBased, ICard, ILayoutableItem, IValidationReport, IUndoableDataVm<IScageFile>
    {
        /// <summary>
        /// Height of the element, as a UnitsNet Length.
        /// </summary>
        Length Height { get; }
        /// <summary>
        /// Total steel mass of the element, as a UnitsNet Mass.
        /// </summary>
        Mass TotalMass { get; }
        bool IsSelected { get; }
        /// <summary>
        /// Position number of the element within the cage.
        /// </summary>
        int Number { get; }
        IRectangularCageElement Element { get; }

        /// <summary>
        /// Action demandant le rafraichissement de la sélection
        /// </summary>
        void RefreshSelection();

        /// <summary>
        /// Action demandant le rafraichissement du résultat
        /// </summary>
        void RefreshResults();

        /// <summary>
        /// Updates the validity display (Errors, ErrorColor, IsValid) after the data of the element
        /// has changed.
        /// </summary>
        void RefreshValidityIndicators();

        #region Barres longitudinales

        /// <summary>
        /// Barres longitudinales
        /// </summary>
        RangeObservableCollection<ILongitudinalBarViewModel> LongitudinalBars { get; }

        /// <summary>
        /// Barre longitudinale courante
        /// </summary>
        ILongitudinalBarViewModel CurrentLongitudinalBar { get; set; }

        /// <summary>
        /// Ajoute une barre longitudinale
        /// </summary>
        RelayCommand AddLongitudinalBarCommand { get; }

        /// <summary>
        /// Supprime une barre longitudinale
        /// </summary>
        RelayCommand<ILongitudinalBarViewModel> RemoveLongitudinalBar { get; }

        /// <summary>
        /// Clone une barre longitudinale
        /// </summary>
        RelayCommand<ILongitudinalBarViewModel> CloneLongitudinalBar { get; }

        /// <summary>
        /// Nombre de barre longitudinales en texte
        /// </summary>
        string LongitudinalBarsCount { get; }

        #endregion

        #region Zones transversales

        /// <summary>
        /// Zones transversales
        /// </summary>
        RangeObservableCollection<ITransversalZoneViewModel> TransversalZones { get; }

        /// <summary>
        /// Zone transversale courante
        /// </summary>
        ITransversalZoneViewModel CurrentTransversalZone { get; set; }

        /// <summary>
        /// Ajoute une zone transversale
        /// </summary>
        RelayCommand AddTransversalZoneCommand { get; }

        /// <summary>
        /// Supprime une zone transversale
        /// </summary>
        RelayCommand<ITransversalZoneViewModel> RemoveTransversalZone { get; }

        /// <summary>
        /// Clone une zone transversale
        /// </summary>
        RelayCommand<ITransversalZoneViewModel> CloneTransversalZone { get; }

        /// <summary>
        /// Nombre de zones transversales en texte
        /// </summary>
        string TransversalZonesCount { get; }

        #endregion

        /// <summary>
        /// Ajoute un niveau personnalisé
        /// </summary>
        /// <param name="level">Niveau</param>
        void AddPersonnalizedLevel(Length level);

        /// <summary>
        /// Liste des options de section
        /// </summary>
        List<EnumSectionZone> SectionList { get; }

        /// <summary>
        /// Dois afficher un niveau personnalisé
        /// </summary>
        bool ShowPersonnalizedLevel { get; }

        /// <summary>
        /// Niveaux personnalisés
        /// </summary>
        List<string> PersonnalizedLevels { get; }


        /// <summary>
        /// Index du niveau selectionné
        /// </summary>
        int SelectedPersonnalizedLevelIndex { get; set; }

        /// <summary>
        /// Commande pour supprimer un niveau
        /// </summary>
        RelayCommand RemoveLevel { get; }

        /// <summary>
        /// Service de dessin de l'élément
        /// </summary>
        IDrawingService DrawingService { get; }


        /// <summary>
        /// Définis la section courante
        /// </summary>
        EnumSectionZone CurrentSection { get; set; }

        /// <summary>
        /// Action demandant le rafraichissement du dessin
        /// </summary>
        void RefreshDrawing(IScalingParameters scale);

    }
}
