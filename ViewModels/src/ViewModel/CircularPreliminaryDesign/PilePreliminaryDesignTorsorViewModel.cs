/*
 * Wraps one model torsor as an editable row of the pile preliminary design table. The combination,
 * situation and pile name setters write straight into the model torsor through the undo helpers,
 * raise the properties that depend on them, then call RefreshValues. Forces and moments come from
 * an observable wrapper that also validates the torsor and calls RefreshValues when a value
 * changes. RefreshValues broadcasts a DataChangedMessage by default; it is virtual so a subclass
 * can send the notification elsewhere.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using Providers.Validation;
using Providers.Validation.ModelValidation.CircularPreliminaryDesign;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.ObservableModels.CircularPreliminaryDesign;
using ViewModels.Shared;

namespace ViewModels.ViewModel.CircularPreliminaryDesign
{
    public class PilePreliminaryDesignTorsorViewModel : UndoableDataVm<IScageFile>, IPilePreliminaryDesignTorsorViewModel
    {
        /// <summary>
        /// The model object itself, which the tab uses to remove or clone this row's torsor.
        /// </summary>
        public ICircularTorsorPreliminaryDesign Torsor { get; }
        public IObservableCircularTorsorPreliminaryDesign _observableTorsor;

        public PilePreliminaryDesignTorsorViewModel(
            IScageFile context,
            ICircularTorsorPreliminaryDesign torsor) : base(context)
        {
            Torsor = torsor;
            // Edits to N, Mx, My, Vx and Vy made through this wrapper call back into
            // RefreshValues, and the validatable wrapper checks the same torsor.
            _observableTorsor =
                new ObservableCircularTorsorPreliminaryDesign(torsor, () => RefreshValues(),
                    new ValidatableCircularTorsorPreliminaryDesign(torsor));
        }

        #region Combination

        /// <summary>
        /// The localization key is built from the enum name, for example EnumSlsUls_Uls.
        /// </summary>
        public string SelectedCombinationName =>
            LocalizationProvider.Get($"EnumSlsUls_{SelectedCombination}");

        public EnumSlsUls SelectedCombination
        {
            get => Torsor.Combination;
            set
            {
                // Stores whatever StackEnumUndo returns for the new and current values.
                // ShowSlsSituation and the name label are raised as well because both are derived
                // from the combination.
                Torsor.Combination = StackEnumUndo(value, Torsor.Combination, nameof(SelectedCombination));
                RaisePropertyChanged(nameof(SelectedCombination));
                RaisePropertyChanged(nameof(SelectedCombinationName));
                RaisePropertyChanged(nameof(ShowSlsSituation));
                RefreshValues();
            }
        }

        public bool ShowSlsSituation => Torsor.Combination == EnumSlsUls.Sls;

        public string SelectedSlsSituationName =>
            LocalizationProvider.Get($"EnumSlsSituation_{SelectedSlsSituation}");

        public EnumSlsSituation SelectedSlsSituation
        {
            get => Torsor.SlsSituation;
            set
            {
                // Stored through StackEnumUndo in the same way as the combination; no other
                // property depends on it, so only its own change is raised.
                Torsor.SlsSituation = StackEnumUndo(value, Torsor.SlsSituation, nameof(SelectedSlsSituation));
                RaisePropertyChanged(nameof(SelectedSlsSituation));
                RefreshValues();
            }
        }

        public string SelectedUlsSituationName =>
            LocalizationProvider.Get($"EnumUlsSituation_{SelectedUlsSituation}");

        public EnumUlsSituation SelectedUlsSituation
        {
            get => Torsor.UlsSituation;
            set
            {
                Torsor.UlsSituation = StackEnumUndo(value, Torsor.UlsSituation, nameof(SelectedUlsSituation));
                RaisePropertyChanged(nameof(SelectedUlsSituation));
                RefreshValues();
            }
        }

        #endregion

        /// <summary>
        /// Each getter forwards the wrapper's property. Refresh re-raises these names so the
        /// bindings read them again.
        /// </summary>
        public IObservableProperty<Force> N => _observableTorsor.N;
        public IObservableProperty<Torque> Mx => _observableTorsor.Mx;
        public IObservableProperty<Torque> My => _observableTorsor.My;
        public IObservableProperty<Force> Vx => _observableTorsor.Vx;
        public IObservableProperty<Force> Vy => _observableTorsor.Vy;

        #region PileName

        public string PileName
        {
            get => Torsor.PileName;
            set
            {
                // Stored through StackUndoString, then broadcast like the other edits.
                Torsor.PileName = StackUndoString(value, Torsor.PileName, nameof(PileName));
                RaisePropertyChanged(nameof(PileName));
                RefreshValues();
            }
        }

        #endregion

        /// <summary>
        /// Sends the same DataChangedMessage as the tab. The interaction-diagram results torsor
        /// overrides this to call its own callback instead.
        /// </summary>
        protected virtual void RefreshValues()
        {
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.PilePreliminaryDesign));
        }

        public EnumUnitSystem UnitSystem => _context.ProjectInfos.UnitSystem;

        /// <summary>
        /// Re-raises every bound property so the row shows the model's current values, for example
        /// when the tab runs Refresh on all rows.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            RaisePropertyChanged(nameof(SelectedCombination));
            RaisePropertyChanged(nameof(SelectedSlsSituation));
            RaisePropertyChanged(nameof(SelectedUlsSituation));
            RaisePropertyChanged(nameof(ShowSlsSituation));
            RaisePropertyChanged(nameof(UnitSystem));
            RaisePropertyChanged(nameof(N));
            RaisePropertyChanged(nameof(Mx));
            RaisePropertyChanged(nameof(My));
            RaisePropertyChanged(nameof(Vx));
            RaisePropertyChanged(nameof(Vy));
            RaisePropertyChanged(nameof(PileName));
        }
    }
}
