/*
 * Declares the Uls cage checks card: charts for allowable bending moment and allowable shear, and
 * a settable envelope selection handler. Unlike ICageChecksViewModel, it does not extend
 * IAbstractCageResultViewModel.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Cards;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.PhaseEnvelope;

namespace ViewModels.ViewModel.UlsChecks
{
    public interface ICageUlsChecksViewModel : ICard, IViewModelBased, ILayoutableItem, IContainsResultViewModel, IUndoableDataVm<IScageFile>
    {
        IGraphWithTableViewModel AllowableBendingMomentChart { get; }
        IGraphWithTableViewModel AllowableShearChart { get; }
        IEnvelopeSelectionHandlerViewModel EnvelopeSelectionHandler { get; set; }
    }
}
