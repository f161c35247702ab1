/*
 * Declares one phase row: a number, a name, a display color, a bending mode, the wrapped IPhase
 * and a command that takes an envelope line view model.
 */
using GalaSoft.MvvmLight.Command;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Phasage;
using System.Windows.Media;
using SydeNo.ViewModels;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Shared.PhaseEnvelope
{
    public interface ILinePhaseViewModel : IDataViewModelBased, IViewModelBased, IUndoableDataVm<IScageFile>
    {
        int Number { get; set; }
        string Name { get; set; }
        /// <summary>
        /// Color is a System.Windows.Media.Color, a WPF type.
        /// </summary>
        Color Color { get; set; }
        EnumBendingMode BendingMode { get; set; }
        IPhase Phase { get; }
        /// <summary>
        /// The command receives the target ILineEnvelopeViewModel as its parameter, so the envelope
        /// is chosen when the command runs.
        /// </summary>
        RelayCommand<ILineEnvelopeViewModel> AssignEnvelopeCommand { get; }
    }
}
