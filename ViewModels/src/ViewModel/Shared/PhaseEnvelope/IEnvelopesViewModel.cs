/*
 * Extends envelope selection with editing. It adds commands to add lines, remove lines and reload
 * results, and settable offset, bottom and top lengths. It also exposes observable phase envelopes
 * and steel sections and a settable error message.
 */
using ScageBusinessLibrary;
using System.Windows.Input;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.ObservableModels;

namespace ViewModels.ViewModel.Shared.PhaseEnvelope
{
    public interface IEnvelopesViewModel : IEnvelopeSelectionHandlerViewModel
    {
        string Title { get; set; }
        ICommand RemoveLineCommand { get; }
        ICommand AddLineCommand { get; }
        ICommand ReloadResultsCommand { get; }
        /// <summary>
        /// These are UnitsNet Length values, which carry their unit, so a caller converts to the
        /// unit it needs instead of reading a raw number.
        /// </summary>
        Length OffsetValue { get; set; }
        Length DbottomValue { get; set; }
        Length DtopValue { get; set; }
        /// <summary>
        /// ShowDesignData has no setter, so only the implementation decides it.
        /// </summary>
        bool ShowDesignData { get; }
        IObservablePhasagePhasesEnvelopes ValidatableEnvelopesViewModelPhasesEnvelopes { get; }
        IObservablePhasageSteelSections ValidatableEnvelopesViewModelSteelSections { get;  }
        string ErrorMessage { get; set; }
    }
}
