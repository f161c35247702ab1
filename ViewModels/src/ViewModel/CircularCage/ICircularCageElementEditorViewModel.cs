/*
 * Declares the editor for one circular cage element. It has observable Ztop and Zbottom values,
 * read-only Height and TotalMass, and two settable range collections, one of longitudinal bars and
 * one of transversal zones. Each collection comes with a current item and a count text, and
 * RefreshSelection lets a caller request a selection update.
 */
using Common;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModel.CircularCage
{
    public interface ICircularCageElementEditorViewModel : IDataViewModelBased, IViewModelBased, IUndoableDataVm<IScageFile>
    {
        ICircularCageElement Element { get; }
        int Number { get; }
        IObservableProperty<Length> Ztop { get; }
        IObservableProperty<Length> Zbottom { get; }
        Length Height { get; }
        Mass TotalMass { get; }
        string LengthUnit { get; }
        RangeObservableCollection<ICircularLongitudinalBarViewModel> LongitudinalBars { get; set; }
        string LongitudinalBarsCount { get; }
        ICircularLongitudinalBarViewModel CurrentLongitudinalBar { get; set; }
        RangeObservableCollection<ICircularTransversalZoneViewModel> TransversalZones { get; set; }
        string TransversalZonesCount { get; }
        ICircularTransversalZoneViewModel CurrentTransversalZone { get; set; }
        void RefreshSelection();
    }
}
