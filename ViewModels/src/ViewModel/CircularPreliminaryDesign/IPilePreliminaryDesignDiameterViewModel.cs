/*
 * Wraps one IDiameter from the preliminary design model and exposes an observable Length Value
 * next to it for editing.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.PreliminaryDesign;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModel.CircularPreliminaryDesign
{
    public interface IPilePreliminaryDesignDiameterViewModel : IDataViewModelBased, IViewModelBased, IUndoableDataVm<IScageFile>
    {
        IDiameter Diameter { get; }
        IObservableProperty<Length> Value { get; }
    }
}
