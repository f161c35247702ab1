/*
 * Keeps the current case's selected envelope in step with a list of envelope line view models, one
 * per envelope in the project's phasage. Lines are rebuilt from the phasage envelopes on each
 * Update, and both the lines and the phasage selection are matched by envelope Number, not by
 * reference. Choosing an envelope here clears the phase selection on the other lines. A
 * phase-selection message moves the envelope selection to that phase's reference envelope. Each
 * change is broadcast as a RefreshMessage.
 */
using Common;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Cases;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Shared;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModel.Shared.PhaseEnvelope
{
    public class EnvelopeSelectionHandlerViewModel : UndoableDataVm<IScageFile>, IEnvelopeSelectionHandlerViewModel
    {
        protected IProjectInfos _projectInfos => _context.ProjectInfos;
        protected IPhasage _phasage => _project.Phasage;
        protected IScageProject _project => _context.ProjectCaseManager.CurrentCase.ScageProject;
        protected IScageCase _scageCase => _context.ProjectCaseManager.CurrentCase;

        public EnumUnitSystem UnitSystem => _projectInfos.UnitSystem;
        public RangeObservableCollection<ILineEnvelopeViewModel> EnvelopeLines { get; }

        public ILineEnvelopeViewModel SelectedEnvelope
        {
            get
            {
                // Looks up the line whose envelope Number equals the phasage selection's Number,
                // so the match still holds after the lines have been rebuilt with new view model
                // instances.
                return (_project.Phasage.SelectedEnvelope == null) ?
                    null :
                     EnvelopeLines.FindFirst(x => x.Envelope.Number ==
                                               _project.Phasage.SelectedEnvelope.Number);
            }
            set
            {
                // A null value is ignored, so the phasage selection cannot be cleared through this
                // setter.
                if (value == null)
                {
                    return;
                }

                _project.Phasage.SelectedEnvelope = value.Envelope;

                // Only the lines other than the newly chosen one have their phase selection
                // cleared, so a phase picked on the chosen line survives.
                foreach (var e in EnvelopeLines)
                {
                    if (e != value)
                    {
                        e.ResetPhaseSelection();
                    }
                }

                ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
            }
        }

        public EnvelopeSelectionHandlerViewModel(IScageFile scageFile)
            : base(scageFile)
        {
            EnvelopeLines = new RangeObservableCollection<ILineEnvelopeViewModel>();
        }

        public override void ConnectMessaging()
        {
            base.ConnectMessaging();

            ServiceLocator.Current.GetInstance<IMessenger>().Register<OnChangePhaseSelectionMessage>(this, x =>
            {
                // Switches only when a phase is selected and its reference envelope differs from
                // the current one. Every line, the new one included, then loses its phase
                // selection.
                if (_project.Phasage.SelectedPhase != null &&
                    _project.Phasage.SelectedEnvelope != _project.Phasage.SelectedPhase.RefEnvelope)
                {
                    _project.Phasage.SelectedEnvelope = _project.Phasage.SelectedPhase.RefEnvelope;

                    RaisePropertyChanged(nameof(SelectedEnvelope));

                    foreach (var e in EnvelopeLines)
                    {
                        e.ResetPhaseSelection();
                    }
                }

                // Sent on every phase-selection message, even when the envelope did not change.
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
            }
          );
        }

        public override void SetDatas(IScageFile scageFile)
        {
            base.SetDatas(scageFile);
        }

        protected virtual void Notify(DataChangedType changedType = DataChangedType.Module1)
        {
            // With no selected envelope, no RefreshMessage is sent.
            if (SelectedEnvelope == null)
            {
                return;
            }

            ServiceLocator.Current.GetInstance<IMessenger>().Send(new RefreshMessage());
        }

        public override void Refresh()
        {
            RaisePropertyChanged(nameof(UnitSystem));
            RaisePropertyChanged(nameof(EnvelopeLines));
            RaisePropertyChanged(nameof(SelectedEnvelope));

            // Null entries in the list are skipped.
            foreach (var e in EnvelopeLines)
            {
                e?.Refresh();
            }
        }
        public override void Update()
        {
            // The base update runs first, and the lines are then rebuilt from the phasage.
            base.Update();

            RefreshEnvelopeLines();
        }

        protected void RefreshEnvelopeLines()
        {
            // The selection is captured before the lines are cleared so that it can be restored
            // afterwards.
            var currentEnvelope = _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.SelectedEnvelope;

            EnvelopeLines.Clear();
            // The number given to each line comes from EnvelopeLines.Count at the moment that
            // line's view model is created.
            EnvelopeLines.AddRange(_phasage.Envelopes.Select(x => new LineEnvelopeViewModel(EnvelopeLines.Count + 1, x, _context)));

            // Reassigns the selection to the envelope in the current Envelopes list with the same
            // Number. This makes the phasage point at an instance held by that list.
            if (currentEnvelope != null)
            {
                _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.SelectedEnvelope =
                    _context.ProjectCaseManager.CurrentCase.ScageProject.Phasage.Envelopes.FindFirst(x => x.Number == currentEnvelope.Number);
            }


            RaisePropertyChanged(nameof(EnvelopeLines));
        }
    }
}
