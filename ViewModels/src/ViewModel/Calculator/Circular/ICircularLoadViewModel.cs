/*
 * Declares a circular load view model in which each force and torque is an observable UnitsNet
 * property. The Uls group has N, Mx, My, Vx and Vy, while the Sls group has only N, Mx and My.
 * Both the raw section result and its result view model are settable, and SigmaC, SigmaS and Wk
 * are exposed as display strings, with ResetResult as the single method.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results.Circular;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Calculator.Circular
{
    public interface ICircularLoadViewModel : IDataViewModelBased, IViewModelBased, IUndoableDataVm<IScageFile>
    {
        int Number { get; }
        ICircularLoadsSection LoadsSection { get; }
        ICircularLoadSectionResult LoadsSectionResult { get; set; }
        ICalculatorCircularLoadResultViewModel Result { get; set; }
        IObservableProperty<Force> NUls { get; }
        IObservableProperty<Torque> MxUls { get; }
        IObservableProperty<Torque> MyUls { get; }
        IObservableProperty<Force> VxUls { get; }
        IObservableProperty<Force> VyUls { get; }
        IObservableProperty<Force> NSls { get; }
        IObservableProperty<Torque> MxSls { get; }
        IObservableProperty<Torque> MySls { get; }
        string SigmaC { get; }
        string SigmaS { get; }
        string Wk { get; }

        void ResetResult();
    }
}
