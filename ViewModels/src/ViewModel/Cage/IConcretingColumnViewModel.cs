/*
 * Declares a concreting column view model whose X and Y positions and diameter are observable
 * Length properties, so changes to them can be watched.
 */
using ScageBusinessLibrary;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Cage
{
    public interface IConcretingColumnViewModel : IDataViewModelBased, IViewModelBased, IUndoableDataVm<IScageFile>
    {
        IObservableProperty<Length> XPosition { get; }
        IObservableProperty<Length> YPosition { get; }
        IObservableProperty<Length> Diameter { get; }
    }
}
