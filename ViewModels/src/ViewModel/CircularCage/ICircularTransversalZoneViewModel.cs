/*
 * Declares a circular transversal zone view model with observable Ztop and Spacing and a level
 * count text. The bar count is chosen from NumberOfBarsValues through SelectedNumberOfBars.
 * BarTypes lists the options, but BarType itself is read-only here, and validity is reported
 * through IValidationReport.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.ViewModel.Cage;
using ViewModels.Shared;

namespace ViewModels.ViewModel.CircularCage
{
    public interface ICircularTransversalZoneViewModel : IDataViewModelBased, IViewModelBased, IValidationReport, IUndoableDataVm<IScageFile>
    {
        ICircularTransversalZone TransversalZone { get; }
        IObservableProperty<Length> Ztop { get; }
        IObservableProperty<Length> Spacing { get; }
        string LevelsCountText { get; }
        ObservableCollection<int> NumberOfBarsValues { get; }
        int SelectedNumberOfBars { get; set; }
        List<string> BarTypes { get; }
        string BarType { get; }
    }
}
