/*
 * Wraps one ICircularTorsorPreliminaryDesign as an editable load row. It carries a pile name, an
 * SLS or ULS combination with its situations, and five load components typed as UnitsNet Force and
 * Torque. Combination and situations are read-only here, each with a separate name string for
 * display. The load components are observable properties edited in place.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModel.CircularPreliminaryDesign
{
    public interface IPilePreliminaryDesignTorsorViewModel : IDataViewModelBased, IUndoableDataVm<IScageFile>
    {
        #region Properties

        ICircularTorsorPreliminaryDesign Torsor { get; }

        string PileName { get; }

        EnumSlsUls SelectedCombination { get; }

        string SelectedCombinationName { get; }

        /// <summary>
        /// Both a ULS and an SLS situation are exposed whatever SelectedCombination holds.
        /// </summary>
        EnumUlsSituation SelectedUlsSituation { get; }

        string SelectedUlsSituationName { get; }

        EnumSlsSituation SelectedSlsSituation { get; }

        string SelectedSlsSituationName { get; }

        IObservableProperty<Force> N { get; }

        IObservableProperty<Torque> Mx { get; }

        IObservableProperty<Torque> My { get; }

        IObservableProperty<Force> Vx { get; }

        IObservableProperty<Force> Vy { get; }

        #endregion Properties
    }
}
