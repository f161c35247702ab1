/*
 * Wraps one phase for display in an envelope line, reading and writing its name, number, bending
 * mode and color directly on the IPhase. The color is kept in the phase as a string, and
 * ColorBrush is a brush built from it for drawing. The commands attach the phase to an envelope or
 * detach one, each followed by a SourcePhasageDataChangedMessage so views of the phasage can
 * react.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Common;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Phasage;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using ViewModels.Messages;
using ViewModels.Shared;
// ReSharper disable CheckNamespace

namespace ViewModels.ViewModel.Shared.PhaseEnvelope
{
    public class LinePhaseViewModel : UndoableDataVm<IScageFile>, ILinePhaseViewModel
    {
        public EnumUnitSystem UnitSystem { get; }

        #region Cstor

        public LinePhaseViewModel(IPhase phase, IScageFile scageFile) : base(scageFile)
        {
            Phase = phase;
            AssignEnvelopeCommand = new RelayCommand<ILineEnvelopeViewModel>(AssignEnvelope);

            // Copies the available modes once, so later changes to Phase.AvailableBendingModes do
            // not appear here.
            BendingModes = new ObservableCollection<EnumBendingMode>(Phase.AvailableBendingModes);
            // Built from the stored color, so an empty Phase.Color gives a black brush.
            ColorBrush = new SolidColorBrush(Color);
        }

        #endregion

        #region Properties

        public int Number
        {
            get => Phase.Number;
            set
            {
                Phase.Number = value;
            }
        }

        public string PhaseSourceId => Phase.PhaseSourceId;

        public string Name
        {
            get => Phase.Name;
            set => Phase.Name = value;
        }

        public Color Color
        {
            // The setter stores Color.ToString(), a "#AARRGGBB" string that ColorConverter parses
            // back here.
            get => string.IsNullOrEmpty(Phase.Color) ? Colors.Black : (Color)ColorConverter.ConvertFromString(Phase.Color);
            set
            {
                // ColorBrush is set here and in the constructor, and raises no change notification.
                Phase.Color = value.ToString();
                ColorBrush = new SolidColorBrush(value);
            }
        }

        public Brush ColorBrush { get; private set; }

        public ObservableCollection<EnumBendingMode> BendingModes { get; }

        public EnumBendingMode BendingMode
        {
            get => Phase.BendingMode;
            set
            {
                // An unchanged value returns early, so no DataChangedType.Module1AndCage message
                // is sent.
                if (Phase.BendingMode == value)
                    return;

                Phase.BendingMode = value;
                RaisePropertyChanged(nameof(BendingMode));
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1AndCage));
            }
        }

        public string TranslatedBendingMode => SydeNo.Localisation.LocalizationProvider.Get("EnumBendingMode_" + BendingMode);
        public IPhase Phase { get; }

        #endregion

        #region Commands and command actions

        public RelayCommand<ILineEnvelopeViewModel> AssignEnvelopeCommand { get; }
        public void AssignEnvelope(ILineEnvelopeViewModel envelope)
        {
            // Links the phase model to the envelope of the given line, so the owning line's phase
            // list changes only once its Update runs again.
            Phase.RefEnvelope = envelope.Envelope;
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new SourcePhasageDataChangedMessage());
        }

        private ICommand _unassignEnvelopeCommand;
        /// <summary>
        /// Created on first read and reused afterwards.
        /// </summary>
        public ICommand UnassignEnvelopeCommand => _unassignEnvelopeCommand ?? (_unassignEnvelopeCommand = new RelayCommand<ILinePhaseViewModel>((x) => RemovePhase(x)));

        /// <summary>
        /// Detaches the phase passed as the command parameter, which need not be the one this view
        /// model wraps.
        /// </summary>
        private void RemovePhase(ILinePhaseViewModel phase)
        {
            phase.Phase.RefEnvelope = null;
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new SourcePhasageDataChangedMessage());
        }

        #endregion
    }

    
}
