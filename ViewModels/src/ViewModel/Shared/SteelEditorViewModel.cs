using CommonServiceLocator;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using Providers.DataFormater;
using Providers.Validation.ModelValidation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using Unity;
using ViewModels.ObservableModels;
using ViewModels.ViewModel.Cards;

namespace ViewModels.ViewModel.Shared
{
    /// <summary>
    /// Editeur d'acier
    /// </summary>
    public abstract class SteelEditorViewModel : CardViewModel, ISteelEditorViewModel
    {
        #region Abstract members
        /// <summary>
        /// l'objet Acier lui méme
        /// </summary>
        protected abstract ISteel _steel { get; }

        /// <summary>
        /// Notification des mises à jours
        /// </summary>
        public abstract void Notify();

        /// <summary>
        /// Indique si l'annexe de la norme est l'annexe française
        /// </summary>
        public abstract bool IsStandardAnnexFrench { get; }
        #endregion

        #region static
        /// <summary>
        /// classes entre A, B et C
        /// </summary>
        public static ObservableCollection<EnumSteelClass> Classes
        {
            get
            {
                return new ObservableCollection<EnumSteelClass>(SteelClasses);
            }
        }

        /// <summary>
        /// Charactéristique d'adhérence
        /// </summary>
        public static ObservableCollection<EnumSteelBranch> Branches
        {
            get
            {
                return new ObservableCollection<EnumSteelBranch>(SteelBranches);
            }
        }

        /// <summary>
        /// These lists fix the order of choices shown in the combo boxes; each getter returns a new
        /// copy.
        /// </summary>
        private static readonly List<EnumSteelClass> SteelClasses = new List<EnumSteelClass> { EnumSteelClass.A , EnumSteelClass.B, EnumSteelClass.C };
        private static readonly List<EnumSteelBranch> SteelBranches = new List<EnumSteelBranch> { EnumSteelBranch.Inclined, EnumSteelBranch.Horizontal };
        #endregion

        #region ctor
        /// <summary>
        /// ctor
        /// </summary>
        public SteelEditorViewModel() : base(IsInDesignModeStatic ? ServiceLocator.Current.GetInstance<IScageFile>() : null)
        {
            // Only the designer may use this constructor; _steel and _standard come from the
            // derived class.
            if (!IsInDesignMode) 
                throw new Exception("This contructor is for designer only, user parameterized constructor.");

            SteelDesign = new ObservableSteelDesign(_steel, () => Notify(), new ValidatableSteelDesign(_steel, _standard));
        }

        /// <summary>
        /// ctor
        /// </summary>
        [InjectionConstructor]
        public SteelEditorViewModel(IScageFile scageFile) : base(scageFile)
        {
            // The validator is chosen by annex: French when IsStandardAnnexFrench is true,
            // otherwise Belgian.
            SteelDesign = new ObservableSteelDesign(_steel, () => Notify(), new ValidatableSteelDesign(_steel, _standard));
        }
        #endregion

        /// <summary>
        /// Norme d'acier à sélectionner
        /// </summary>
        private StandardAnnexEnum _standard { get { return IsStandardAnnexFrench ? StandardAnnexEnum.French : StandardAnnexEnum.Belgian; } }

        /// <summary>
        /// Passage de la source
        /// </summary>
        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);
            SteelDesign.SetModel(_steel, new ValidatableSteelDesign(_steel, _standard));
        }

        /// <summary>
        /// Rafraichi la vue
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // The model is set again on every refresh, because the annex or the steel may have
            // changed since the last one, and the validator depends on both.
            SteelDesign.SetModel(_steel, new ValidatableSteelDesign(_steel, _standard));
            RaisePropertyChanged(nameof(Fyk));
            RaisePropertyChanged(nameof(Es));
            RaisePropertyChanged(nameof(EpsilonUd));
            RaisePropertyChanged(nameof(Class));
            RaisePropertyChanged(nameof(Branch));
            RaisePropertyChanged(nameof(EpsilonUk));
            RaisePropertyChanged(nameof(EpsilonUd));
            RaisePropertyChanged(nameof(EpsilonUd));
            RaisePropertyChanged(nameof(UnitSystem));
            RaisePropertyChanged(nameof(EpsilonUdEpsilonUk));
            RaisePropertyChanged(nameof(IsStandardAnnexFrench));
        }

        #region Props

        /// <summary>
        /// Définit la classe de l'acier
        /// </summary>
        public EnumSteelClass Class
        {
            get { return _steel.Class; }
            // The previous class is read before the assignment and passed to the undo stack; then
            // the change is raised and Notify runs.
            set { _steel.Class = StackEnumUndo<EnumSteelClass>(value, _steel.Class); RaisePropertyChanged(nameof(Class)); Notify(); }
        }

        /// <summary>
        /// Caractéristique de l'adhérence de l'acier traduite
        /// </summary>
        public string BranchTranslated { get { return LocalizationProvider.Get("EnumSteelBranch_" + Branch.ToString()); } }

        /// <summary>
        /// Caractéristique de l'adhérence de l'acier
        /// </summary>
        public EnumSteelBranch Branch
        {
            get { return _steel.Branch; }
            set { _steel.Branch = StackEnumUndo<EnumSteelBranch>(value, _steel.Branch); RaisePropertyChanged(nameof(Branch)); Notify(); }
        }

        /// <summary>
        /// déformation de rupture de l'acier
        /// </summary>
        public string EpsilonUk { get { return DataFormater.Getter(_steel.EpsilonUk * 1000) + " ‰"; } }

        /// <summary>
        /// Accès à la déformation
        /// </summary>
        public string EpsilonUd { get { return DataFormater.Getter(_steel.EpsilonUd * 1000) + " ‰"; } }

        /// <summary>
        /// Accès au système d'unité de calcul
        /// </summary>
        public EnumUnitSystem UnitSystem { get { return _projectInfos.UnitSystem; } }

        /// <summary>
        /// Propriété d'accès aux informations  du projet, en commun avec le projet et le calcul séminaire
        /// </summary>
        private IProjectInfos _projectInfos { get { return _context.ProjectInfos; } }

        /// <summary>
        /// Information sur l'acier
        /// </summary>
        public IObservableSteelDesign SteelDesign { get; }

        /// <summary>
        /// Limite élastique de l'acier
        /// </summary>
        public IObservableProperty<Pressure> Fyk { get { return SteelDesign.Fyk; } }

        /// <summary>
        /// Module d'élasticité de l'acier
        /// </summary>
        public IObservableProperty<Pressure> Es { get { return SteelDesign.Es; } }

        /// <summary>
        /// Rapport valeur de eud/euk
        /// </summary>
        public IObservableProperty<double> EpsilonUdEpsilonUk { get { return SteelDesign.EpsilonUdEpsilonUk; } }
        #endregion
    }
}
