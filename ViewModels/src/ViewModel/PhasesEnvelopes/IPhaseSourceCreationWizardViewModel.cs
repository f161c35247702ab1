/*
 * A wizard window view model that edits one IPhaseSource, settable so the caller can hand in the
 * model.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Phasage;
using SydeNo.ViewModels;
using ViewModels.Shared;

namespace ViewModels.ViewModel.PhasesEnvelopes
{
    public interface IPhaseSourceCreationWizardViewModel : ViewModels.Shared.IDataViewModelBased, IHandleWindow
    {
        IPhaseSource Model { get; set; }
    }
}
