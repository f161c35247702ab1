/*
 * Declares a wizard view model for circular longitudinal bars, which also implements
 * IHandleWindow. Around a settable wizard object it edits observable N, Position and AlphaZero
 * values and a settable BarType chosen from BarTypes.
 */
using GalaSoft.MvvmLight.Command;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using System.Collections.Generic;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModel.CircularCage
{
    public interface ILongitudinalBarWizardViewModel : IDataViewModelBased, IViewModelBased, IUndoableDataVm<IScageFile>, IHandleWindow
    {
        ICircularLongitudinalBarWizard LongitudinalBarWizard { get; set; }
        IObservableProperty<int> N { get; }
        IObservableProperty<Length> Position { get; }
        IObservableProperty<Angle> AlphaZero { get; }
        List<string> BarTypes { get; }
        string BarType { get; set; }
    }
}
