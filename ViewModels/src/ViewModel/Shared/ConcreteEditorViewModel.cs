using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Wall;
using Providers.DataFormater;
using Providers.Validation.ModelValidation;
using System;
using System.Collections.ObjectModel;
using System.Text;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.ObservableModels;
using ViewModels.Shared;
using ViewModels.ViewModel.Cards;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Shared;
using Unity;

namespace ViewModels.ViewModel.Shared
{
    /// <summary>
    /// Editeur de béton
    /// </summary>
    public abstract class ConcreteEditorViewModel : CardViewModel, IConcreteEditorViewModel
    {
        #region Abstract members
        /// <summary>
        /// Retourne la source de données du matériau
        /// </summary>
        protected abstract IWallMaterial _source { get; }

        /// <summary>
        /// Notification des mises à jours
        /// </summary>
        protected abstract void Notify();

        /// <summary>
        /// Indique si l'annexe de la norme est l'annexe française
        /// </summary>
        public abstract bool IsStandardAnnexFrench { get; }
        #endregion

        #region ctor
        /// <summary>
        /// ctor
        /// </summary>
        public ConcreteEditorViewModel() : base(IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
        {
            // Only the designer may use this constructor; at run time the base received null
            // instead of a file, so there would be no data to edit.
            if (!IsInDesignMode)
                throw new Exception("This contructor is for designer only, user parameterized constructor.");

            // In the designer the material comes from the service locator, because the abstract
            // _source may depend on a file the designer does not have.
            var parameters = ServiceLocator.Current.GetInstance<IWallMaterial>();

            // The same parameter object is both the edited model and the one validated, so an edit
            // is seen at once by validation.
            ConcreteDesign = new ObservableConcreteDesign(
                parameters.ConcreteDesignParameters,
                () => Notify(),
                new ValidatableConcreteDesign(parameters.ConcreteDesignParameters, parameters));
        }

        /// <summary>
        /// ctor
        /// </summary>
        [InjectionConstructor]
        public ConcreteEditorViewModel(IScageFile scageFile) : base(scageFile)
        {
            // This runs after the base constructor has stored the file, because _source is read
            // through the derived class and has to resolve against that file.
            ConcreteDesign = new ObservableConcreteDesign(
               _source.ConcreteDesignParameters,
               () => Notify(),
               new ValidatableConcreteDesign(_source.ConcreteDesignParameters, _source));
        }
        #endregion

        /// <summary>
        /// Passage de la source
        /// </summary>
        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);
            // The validator is rebuilt with the new model; keeping the old one would validate the
            // previous file's parameters.
            ConcreteDesign.SetModel(_source.ConcreteDesignParameters, new ValidatableConcreteDesign(_source.ConcreteDesignParameters, _source));
        }

        /// <summary>
        /// Rafraichi la vue
        /// </summary>
        public override void Refresh()
        {
            // Validation is run before the notifications, so the bound fields show the current
            // error state as they are refreshed.
            ConcreteDesign.Validate(false);
            RaisePropertyChanged(nameof(K1));
            RaisePropertyChanged(nameof(K2));
            RaisePropertyChanged(nameof(K3));
            RaisePropertyChanged(nameof(Kf));
            RaisePropertyChanged(nameof(AlphaCc));
            RaisePropertyChanged(nameof(AlphaCt));
            RaisePropertyChanged(nameof(CotgTheta));
            RaisePropertyChanged(nameof(Cmax));
            RaisePropertyChanged(nameof(ShowWarning));
            RaisePropertyChanged(nameof(Smoylim));
            RaisePropertyChanged(nameof(Smaxlim));
            RaisePropertyChanged(nameof(SelectedCompressionLimited));
            RaisePropertyChanged(nameof(SelectedConcreteClasses));
            RaisePropertyChanged(nameof(CompressionLimited));
            RaisePropertyChanged(nameof(EnsureMeanConcreteStress));
            RaisePropertyChanged(nameof(Fck));
            RaisePropertyChanged(nameof(Fctm));
            RaisePropertyChanged(nameof(Fctk005));
            RaisePropertyChanged(nameof(Fckstar));
            RaisePropertyChanged(nameof(EluFcd));
            RaisePropertyChanged(nameof(EluFctd));
            RaisePropertyChanged(nameof(ElaFcd));
            RaisePropertyChanged(nameof(ElaFctd));
            RaisePropertyChanged(nameof(UnitSystem));
            RaisePropertyChanged(nameof(IsStandardAnnexFrench));
        }

        /// <summary>
        /// Notifie la mise à jours du card
        /// </summary>
        public override void Update()
        {
            base.Update();
        }

        #region Concrete
        /// <summary>
        ///  Retourne True si la contrainte de calcul est grande
        /// </summary>
        public bool ShowWarning
        {
            get
            {
                // If Cmax has not been computed it is NaN; treat that as no warning, not as a high
                // stress.
                if (Double.IsNaN(Cmax.Value.Megapascals))
                    return false;
                // The warning shows only above 35 MPa; at exactly 35 MPa it stays hidden.
                return Cmax.Value.Megapascals > 35.0;
            }
        }

        /// <summary>
        /// Défini les classes de béton
        /// </summary>
        public ObservableCollection<string> ConcreteClasses { get { return new ObservableCollection<string>(Concrete.ConcreteClassesNames); } }

        /// <summary>
        /// Provide access to the selected item in ConcreteClasses.
        /// </summary>
        public string SelectedConcreteClasses
        {
            get { return ConcreteDesign.Model.ConcreteName; }
            set
            {
                // StackUndo receives the new value and the current one, which is read before the
                // assignment, so undo can restore the previous class name.
                ConcreteDesign.Model.ConcreteName = StackUndo<string>(value, SelectedConcreteClasses);
                RaisePropertyChanged(nameof(SelectedConcreteClasses));
                Notify();
            }
        }

        /// <summary>
        /// Résistance caractéristique f ck en compression à 28 jours
        /// </summary>
        public ILockableObservableProperty<Pressure> Fck { get { return ConcreteDesign.Fck; } }

        /// <summary>
        /// Résistance moyenne f ctm en traction directe
        /// </summary>
        public ILockableObservableProperty<Pressure> Fctm { get { return ConcreteDesign.Fctm; } }

        /// <summary>
        /// Résistance caractéristique fctk005 correspondant au fractile 5 % en traction directe à 28 jours
        /// </summary>
        public ILockableObservableProperty<Pressure> Fctk005 { get { return ConcreteDesign.Fctk005; } }

        /// <summary>
        /// Résistance f c,star 
        /// </summary>
        public ILockableObservableProperty<Pressure> Fckstar { get { return ConcreteDesign.Fckstar; } }

        /// <summary>
        /// σc,ac,lim
        /// </summary>
        public ILockableObservableProperty<Pressure> Smoylim { get { return ConcreteDesign.Smoylim; } }

        /// <summary>
        /// σc,sc,lim
        /// </summary>
        public ILockableObservableProperty<Pressure> Smaxlim { get { return ConcreteDesign.Smaxlim; } }

        /// <summary>
        /// Résistance de calcul fcd en compression à l E.L.U=αccxfck/γc
        /// </summary>
        public ILockableObservableProperty<Pressure> EluFcd { get { return ConcreteDesign.EluFcd; } }

        /// <summary>
        /// Résistance de calcul en traction  fctd à l E.L.U=αctxfctk0,05/γc
        /// </summary>
        public ILockableObservableProperty<Pressure> EluFctd { get { return ConcreteDesign.EluFctd; } }

        /// <summary>
        /// Résistance de calcul fcd en compression à l E.L.A.
        /// </summary>
        public ILockableObservableProperty<Pressure> ElaFcd { get { return ConcreteDesign.ElaFcd; } }

        /// <summary>
        /// Résistance de calcul en traction  fctd à l E.L.A.
        /// </summary>
        public ILockableObservableProperty<Pressure> ElaFctd { get { return ConcreteDesign.ElaFctd; } }

        /// <summary>
        /// Coefficient k 1
        /// </summary>
        public IObservableProperty<double> K1 { get { return ConcreteDesign.K1; } }

        /// <summary>
        /// Coefficient k 2
        /// </summary>
        public IObservableProperty<double> K2 { get { return ConcreteDesign.K2; } }

        /// <summary>
        /// Coefficient k 3
        /// </summary>
        public IObservableProperty<double> K3 { get { return ConcreteDesign.K3; } }

        /// <summary>
        /// Coefficient kf
        /// </summary>
        public IObservableProperty<double> Kf { get { return ConcreteDesign.Kf; } }

        /// <summary>
        /// Coefficient Cotg θ
        /// </summary>
        public IObservableProperty<double> CotgTheta { get { return ConcreteDesign.CotgTheta; } }

        /// <summary>
        /// Coefficient αcc
        /// </summary>
        public IObservableProperty<double> AlphaCc { get { return ConcreteDesign.AlphaCc; } }

        /// <summary>
        /// Coefficient αct
        /// </summary>
        public IObservableProperty<double> AlphaCt { get { return ConcreteDesign.AlphaCt; } }

        /// <summary>
        /// Contrainte limite de compression du béton
        /// </summary>
        public IObservableProperty<Pressure> Cmax { get { return ConcreteDesign.Cmax; } }

        /// <summary>
        /// Unité de la pression
        /// </summary>
        public string PressureUnit { get { return DataFormatToStringConverter.Convert(EnumDataFormat.MegaPascalPressure, UnitSystem); } }

        /// <summary>
        /// Accès au système d'unité de calcul
        /// </summary>
        public EnumUnitSystem UnitSystem { get { return _projectInfos.UnitSystem; } }

        /// <summary>
        /// Propriété d'accès aux informations  du projet, en commun avec le projet et le calcul séminaire
        /// </summary>
        private IProjectInfos _projectInfos { get { return _context.ProjectInfos; } }

        /// <summary>
        /// Outil permettant la limitation de la résistance de calcul
        /// </summary>
        public ObservableCollection<EnumYesNon> CompressionLimitedChoices { get { return new ObservableCollection<EnumYesNon> { EnumYesNon.Yes, EnumYesNon.No }; } }

        /// <summary>
        /// Provide access to the selected item in CompressionLimitedChoices.
        /// </summary>
        public EnumYesNon SelectedCompressionLimited
        {
            // This mirrors the bool CompressionLimited as Yes or No; both properties write the
            // same model flag.
            get { return ConcreteDesign.Model.CompressionLimited ? EnumYesNon.Yes : EnumYesNon.No; }
            set
            {
                // This setter does not call StackUndo, unlike CompressionLimited, so a change made
                // through it leaves no undo entry.
                ConcreteDesign.Model.CompressionLimited = value == EnumYesNon.Yes;
                RaisePropertyChanged(nameof(SelectedCompressionLimited));
                Notify();
            }
        }

        /// <summary>
        /// Outil permettant la limitation de la résistance de calcul
        /// </summary>
        public bool CompressionLimited
        {
            get { return ConcreteDesign.Model.CompressionLimited; }
            set
            {
                // The old value is read through the getter before the assignment, so the undo
                // entry holds the state before the change.
                ConcreteDesign.Model.CompressionLimited = StackUndo<bool>(value, CompressionLimited);
                RaisePropertyChanged(nameof(CompressionLimited));
                Notify();
            }
        }

        /// <summary>
        ///  Outil permettant l'assurance de résistance moyenne du béton
        /// </summary>
        public bool EnsureMeanConcreteStress
        {
            get { return ConcreteDesign.Model.EnsureMeanStress; }
            set
            {
                // The undo entry is taken first, then the change is raised, then Notify runs, so
                // listeners see the stored value.
                ConcreteDesign.Model.EnsureMeanStress = StackUndo<bool>(value, EnsureMeanConcreteStress);
                RaisePropertyChanged(nameof(EnsureMeanConcreteStress));
                Notify();
            }
        }

        /// <summary>
        /// Concrete
        /// </summary>
        public IObservableConcreteDesign ConcreteDesign { get; }
        #endregion
    }
}
