/*
 * Declares a circular longitudinal bar view model. It has observable Ztop and Zbottom values,
 * read-only Height and BarCount, an observable collection of positioned bar type view models, and
 * Errors and IsValid members that report the bar's state.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using System.Collections.ObjectModel;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModel.CircularCage
{
    public interface ICircularLongitudinalBarViewModel : IDataViewModelBased, IViewModelBased, IUndoableDataVm<IScageFile>
    {
        ICircularLongitudinalBar LongitudinalBar { get; }
        int BarCount { get; }
        Length Height { get; }
        IObservableProperty<Length> Ztop { get; }
        IObservableProperty<Length> Zbottom { get; }
        string LengthUnit { get; }
        string CentimeterLengthUnit { get; }
        ObservableCollection<IPositionedBarTypeViewModel> BarItems { get; }
        string Errors { get; }
        bool IsValid { get; }
    }
}
