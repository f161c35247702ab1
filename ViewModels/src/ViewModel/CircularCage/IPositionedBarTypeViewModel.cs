/*
 * Declares a view model for one numbered positioned bar, with observable EdgeDistance and Alpha
 * values and a settable BarType string.
 */
using ScageBusinessLibrary;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModel.CircularCage
{
    public interface IPositionedBarTypeViewModel : IDataViewModelBased, IViewModelBased, IUndoableDataVm<IScageFile>
    {
        int Number { get; }
        IObservableProperty<Length> EdgeDistance { get; }
        IObservableProperty<Angle> Alpha { get; }
        string BarType { get; set; }
    }
}
