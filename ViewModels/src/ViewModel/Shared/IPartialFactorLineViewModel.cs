/*
 * Declares one row of partial factors: GammaC, GammaS and AlphaE. Each is a read-only reference to
 * an observable double, so values change through that object rather than by replacing it.
 */
using ScageBusinessLibrary;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.Shared
{
    public interface IPartialFactorLineViewModel : IViewModelBased, IUndoableDataVm<IScageFile>
    {
        IObservableProperty<double> GammaC { get; }
        IObservableProperty<double> GammaS { get; }
        IObservableProperty<double> AlphaE { get; }
    }

}
