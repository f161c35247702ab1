/*
 * Extends the phases and envelopes base with two read-only graph-with-table charts, AsLong and
 * AsTrans.
 */
using ScageBusinessLibrary;
using SydeNo.GraphWithTable.ViewModel;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Shared;
using ViewModels.ViewModel.Shared.PhaseEnvelope;

namespace ViewModels.ViewModel.SteelSectionsViewModel
{
    public interface ISteelSectionsTabViewModel : IPhasesEnvelopesBasedViewModel
    {
        IGraphWithTableViewModel AsLong { get; }
        IGraphWithTableViewModel AsTrans { get; }
    }
}
