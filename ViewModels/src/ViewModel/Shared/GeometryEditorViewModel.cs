using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Options;
using System;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using UnitsNet;
using ViewModels.Messages;
using Providers.Validation.ModelValidation;
using ViewModels.ObservableModels;
using ViewModels.ViewModel.Cards;
using GalaSoft.MvvmLight.Messaging;
using Unity;

namespace ViewModels.ViewModel.Shared
{
    /// <summary>
    /// Editeur de la géométrie des voiles
    /// </summary>
    public abstract class GeometryEditorViewModel : CardViewModel, IGeometryEditorViewModel
    {
        #region Abstract members
        /// <summary>
        /// Paramètres de calculs
        /// </summary>
        protected abstract ICalculationParameters _parameters { get; }

        /// <summary>
        /// Notification que la géométrie à changée
        /// </summary>
        protected abstract void Notify();
        #endregion

        #region ctor
        /// <summary>
        /// ctor
        /// </summary>
        public GeometryEditorViewModel() : base(IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
        {
            // Only the designer may use this constructor; it builds no geometry, so
            // RectangularGeometry and CircularGeometry stay null here.
            if (!IsInDesignMode)
                throw new Exception("This contructor is for designer only, user parameterized constructor.");
        }

        /// <summary>
        /// ctor
        /// </summary>
        [InjectionConstructor]
        public GeometryEditorViewModel(IScageFile scageFile) : base(scageFile)
        {
            // Both shapes are wrapped at all times, whatever the section type, so switching type
            // needs no new objects.
            RectangularGeometry = new ObservableRectangularSectionGeometry(
                _parameters.RectangularSectionGeometry, Notify, new ValidatableRectangularSectionGeometry(_parameters, _parameters.RectangularSectionGeometry, _projectInfos));
            CircularGeometry = new ObservableCircularSectionGeometry(
                _parameters.CircularSectionGeometry, Notify, new ValidatableCircularSectionGeometry(_parameters, _parameters.CircularSectionGeometry, _projectInfos));
        }
        #endregion

        #region props
        /// <summary>
        /// Type de la section
        /// </summary>
        public WallSectionType SectionType
        {
            get
            {
                return _parameters.SectionType;
            }
            set
            {
                // After a type change both shapes are validated again, because a rule may depend
                // on which section is active, and the other cards are asked to refresh through the
                // messenger.
                _parameters.SectionType = value;
                RaisePropertyChanged(nameof(SectionType));
                CircularGeometry.Validate(false);
                RectangularGeometry.Validate(false);
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
            }
        }

        /// <summary>
        /// Indique si la section est rectangulaire
        /// </summary>
        public bool IsRectangular { get { return _parameters.SectionType == WallSectionType.Rectangular; } }

        /// <summary>
        /// Epaisseur de la section
        /// </summary>
        public IObservableProperty<Length> Thickness { get { return RectangularGeometry.Thickness; } }

        /// <summary>
        /// Largeur de la section
        /// </summary>
        public IObservableProperty<Length> Width { get { return RectangularGeometry.Width; } }

        /// <summary>
        /// Diamètre équivalent de la section
        /// </summary>
        public IObservableProperty<Length> Diameter { get { return CircularGeometry.Diameter; } }

        /// <summary>
        /// Pourcentage de la largeur.
        /// </summary>
        public double RectangleWidth
        {
            get
            {
                // The rectangle preview falls back to full width when a size is missing (NaN) or
                // zero; this also avoids dividing by zero.
                if (Double.IsNaN(Width.Value.Value) || Double.IsNaN(Thickness.Value.Value))
                    return 100.0;
                if (Width.Value.Value == 0 || Thickness.Value.Value == 0)
                    return 100.0;
                // Width is scaled against the larger side: width 20, thickness 40 gives 50 %.
                if (Width.Value < Thickness.Value)
                    return Width.Value.Value * 100.0 / Thickness.Value.Value;
                return 100.0;
            }
        }

        /// <summary>
        /// Pourcentage de la hauteur.
        /// </summary>
        public double RectangleHeight
        {
            // The height falls back to 50 % when a size is missing or zero, so the empty preview
            // looks like a flat rectangle.
            get
            {
                if (Double.IsNaN(Width.Value.Value) || Double.IsNaN(Thickness.Value.Value))
                    return 50.0;
                if (Width.Value.Value == 0 || Thickness.Value.Value == 0)
                    return 50.0;
                // Thickness 20, width 80 gives 25 %; when thickness is the larger side it gives
                // 100 %.
                if (Thickness.Value < Width.Value)
                    return Thickness.Value.Value * 100.0 / Width.Value.Value;
                return 100.0;
            }
        }

        /// <summary>
        /// Accès au système d'unité de calcul
        /// </summary>
        public EnumUnitSystem UnitSystem { get { return _projectInfos.UnitSystem; } }

        /// <summary>
        /// Géométrie de la coupe
        /// </summary>
        public IObservableRectangularSectionGeometry RectangularGeometry { get; }

        /// <summary>
        /// diamètre à définir
        /// </summary>
        public IObservableCircularSectionGeometry CircularGeometry { get; }

        /// <summary>
        /// Propriété d'accès aux informations  du projet, en commun avec le projet et le calcul séminaire
        /// </summary>
        private IProjectInfos _projectInfos { get { return _context.ProjectInfos; } }

        /// <summary>
        /// Libellé de l'épaisseur
        /// </summary>
        public string ThicknessText { get { return "h"; } }
        #endregion

        #region Update and setting data
        /// <summary>
        /// Passage de la source
        /// </summary>
        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);
            // Both validators are rebuilt so they check the new file's parameters, then Refresh
            // updates every binding.
            RectangularGeometry.SetModel(_parameters.RectangularSectionGeometry, new ValidatableRectangularSectionGeometry(_parameters, _parameters.RectangularSectionGeometry, _projectInfos));
            CircularGeometry.SetModel(_parameters.CircularSectionGeometry, new ValidatableCircularSectionGeometry(_parameters, _parameters.CircularSectionGeometry, _projectInfos));
            Refresh();
        }

        /// <summary>
        /// Notifie la mise à jours du card
        /// </summary>
        public override void Update()
        {
            base.Update();
        }

        /// <summary>
        /// Rafraichi la vue
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            RaisePropertyChanged(nameof(SectionType));
            RaisePropertyChanged(nameof(IsRectangular));
            RaisePropertyChanged(nameof(Thickness));
            RaisePropertyChanged(nameof(Width));
            RaisePropertyChanged(nameof(Diameter));
            RaisePropertyChanged(nameof(RectangleWidth));
            RaisePropertyChanged(nameof(RectangleHeight));
            RaisePropertyChanged(nameof(ThicknessText));
            RaisePropertyChanged(nameof(UnitSystem));
        }

        /// <summary>
        /// Notifie la mise à jours du card
        /// </summary>
        public override void ConnectMessaging()
        {
            base.ConnectMessaging();
        }
        #endregion
    }
}
