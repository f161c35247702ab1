/*
 * Presents one envelope as an editable line. It names and numbers the envelope, exposes its ULS
 * and SLS situations, lists the phases the phasage assigns to it with colors taken in turn from
 * LineColorEnumerator, and keeps a view model for each SLS stress zone. The constructor resolves
 * the phasage from the current project case and then calls Update, which builds both child
 * collections from the model. Edits are written straight into the envelope or the phasage and then
 * announced through the messenger with DataChangedMessage or OnChangePhaseSelectionMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Wall;
using SydeNo.ModelUtils;
using SydeNo.ViewModels;
using ViewModels.Messages;
using ViewModels.ObservableModels;
using ViewModels.Shared;
// ReSharper disable CheckNamespace

namespace ViewModels.ViewModel.Shared.PhaseEnvelope
{
    public class LineEnvelopeViewModel : UndoableDataVm<IScageFile>, ILineEnvelopeViewModel
    {
        private readonly IEnvelope _envelope;
        private readonly IPhasage _phasage;
        // ReSharper disable once InconsistentNaming
        private int _number;

        /// <summary>
        /// Read through _context on every access, so it follows whichever case is current at that
        /// moment.
        /// </summary>
        private IScageProject _project => _context.ProjectCaseManager.CurrentCase.ScageProject;
        private IProjectInfos _projectInfos => _context.ProjectInfos;
        public EnumUnitSystem UnitSystem { get; }

        #region Properties

        public int Number
        {
            
            get => _number;
            set
            {
                _number = value;
                RaisePropertyChanged(nameof(Number));
            }
        }

        public string Name
        {
            get => _envelope.Name;
            set { _envelope.Name = value; RaisePropertyChanged(nameof(Name)); }
        }

        public EnumUlsSituation UlsSituation
        {
            get => _envelope.UlsSituation;
            set
            {
                // The equality check keeps a rebinding of the same value from broadcasting a
                // DataChangedType.All message.
                if (_envelope.UlsSituation == value)
                    return;
                _envelope.UlsSituation = value;
                RaisePropertyChanged(nameof(UlsSituation));
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.All));
            }
        }

        public EnumSlsSituation SlsSituation
        {
            get => _envelope.SlsSituation;
            set
            {
                if (_envelope.SlsSituation == value)
                    return;
                _envelope.SlsSituation = value;
                RaisePropertyChanged(nameof(SlsSituation));
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.All));
            }
        }

        public RangeObservableCollection<ILinePhaseViewModel> RelatedPhases { get; private set; }

        public ILinePhaseViewModel SelectedPhase
        {
            // Returns null unless this envelope is the phasage's selected envelope. Only then is
            // the phase view model whose Phase matches the selected phase looked up, and that
            // lookup is also null when no related phase matches.
            get => _envelope != _phasage.SelectedEnvelope ? null : RelatedPhases.FirstOrDefault(item => _phasage.SelectedPhase == item.Phase);
            set
            {
                // A null value is ignored, so clearing the selection in the view leaves the
                // model's selected phase unchanged.
                if (value == null)
                    return;
                // The model is updated before the message and the change notification, so
                // listeners that read the phasage see the new phase.
                _phasage.SelectedPhase = value.Phase;
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new OnChangePhaseSelectionMessage());
                RaisePropertyChanged(nameof(SelectedPhase));
            }
        }

        public IEnvelope Envelope => _envelope;

        public EnvelopeGraphResult ResultsUls { get; set; }

        public EnvelopeGraphResult ResultsSls { get; set; }

        #endregion

        public void ResetPhaseSelection()
        {
            // Only raises a change, so bindings re-read SelectedPhase, which becomes null if
            // another envelope is now the selected one.
            RaisePropertyChanged(nameof(SelectedPhase));
        }

        public override void Update()
        {
            base.Update();

            //Delete default selZones: NaN
            if (_envelope.SigmaSlsZones.Count == 1)
            {
                if(double.IsNaN(_envelope.SigmaSlsZones[0].Level.Value))
                    _envelope.SigmaSlsZones.RemoveAt(0);
            }

            // A new collection is created instead of clearing the old one, so views bound to the
            // previous instance see the change only when LineSigmaSlsZones is raised, as Refresh
            // does.
            LineSigmaSlsZones = new RangeObservableCollection<ILineSigmaSlsZoneViewModel>();
            LineSigmaSlsZones.AddRange(_envelope.SigmaSlsZones.Select(x => new LineSigmaSlsZoneViewModel(x, _context, () =>
            {
                    ServiceLocator.Current.GetInstance<IMessenger>()
                                .Send(new DataChangedMessage(DataChangedType.Module1));
            })));
            // A fresh enumerator on each Update restarts the palette, so the first phase always
            // gets the first color and the fifteenth wraps back to it.
            var colorEnumerator = new LineColorEnumerator();
            var phasesEnvelope = _phasage.GetPhasesForEnvelope(_envelope);
            RelatedPhases = new RangeObservableCollection<ILinePhaseViewModel>();
            RelatedPhases.AddRange(phasesEnvelope.Select(x =>
                {
                    // Current is read before MoveNext. Assigning Color also writes the color into
                    // the phase model, so each Update rewrites the stored phase colors in list
                    // order.
                    var res = new LinePhaseViewModel(x, _context) {Color = colorEnumerator.Current};
                    colorEnumerator.MoveNext();
                    return res;
                }));
            // An envelope left without zones gets one default zone here, without the
            // DataChangedMessage that AddSlsLine sends.
            if (LineSigmaSlsZones.Count == 0)
                AddSlsLineWithDefaultValues();
        }



        /// <summary>
        /// Raises the collection properties and cascades Refresh to every zone and phase view
        /// model. It does not rebuild them; only Update does.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            RaisePropertyChanged(nameof(SelectedPhase));
            RaisePropertyChanged(nameof(LineSigmaSlsZones));
            foreach (var i in LineSigmaSlsZones)
            {
                i.Refresh();
            }

            RaisePropertyChanged(nameof(RelatedPhases));
            foreach (var i in RelatedPhases)
            {
                i.Refresh();
            }
        }

        #region SigmaSlsZones

        public RangeObservableCollection<ILineSigmaSlsZoneViewModel> LineSigmaSlsZones { get; private set; }

        public ILineSigmaSlsZoneViewModel SelectedLineSigmaSlsZones { get; set; }

        public RelayCommand AddSlsLineCommand { get; }

        public RelayCommand<ILineSigmaSlsZoneViewModel> RemoveSlsLineCommand { get; }

        public void AddSlsLine()
        {
            AddSlsLineWithDefaultValues();
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1));
        }

        private void AddSlsLineWithDefaultValues()
        {
            var line = new SigmaSlsZone();

            // Defaults are filled only for the first zone of an envelope when the phasage has
            // phases. The level comes from the first load section of the first phase that matches
            // the project's section type, and both SLS stresses become 0.8 × Fyk, so Fyk 500 gives
            // 400. Otherwise the zone starts as a plain SigmaSlsZone.
            if (_envelope.SigmaSlsZones.Count == 0 && _phasage.Phases.Count > 0)
            {
                if (_phasage.Phases[0].LoadsSection.Count > 0 && _project.CalculationParameters.SectionType == WallSectionType.Rectangular)
                {
                    line.Level = _phasage.Phases[0].LoadsSection[0].Level;
                }
                else if (_phasage.Phases[0].CircularLoadsSection.Count > 0 && _project.CalculationParameters.SectionType == WallSectionType.Circular)
                {
                    line.Level = _phasage.Phases[0].CircularLoadsSection[0].Level;
                }

                line.SigmaSlsLeft = _project.WallMaterial.Steel.Fyk * 0.8;
                line.SigmaSlsRight = _project.WallMaterial.Steel.Fyk * 0.8;
            }
            // The model list and LineSigmaSlsZones are appended in the same order, and
            // RemoveSlsLine depends on both lists keeping matching indices.
            _envelope.SigmaSlsZones.Add(line);
            LineSigmaSlsZones.Add(new LineSigmaSlsZoneViewModel(line, _context, () =>
            {
                ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1));
            }));
        }

        public void RemoveSlsLine(ILineSigmaSlsZoneViewModel line)
        {
            // The position in the view model list is used to remove the model entry, so the two
            // lists must stay parallel. A line that is not in the list is ignored.
            var index = LineSigmaSlsZones.IndexOf(line);
            if (index == -1)
                return;
            LineSigmaSlsZones.Remove(line);
            _envelope.SigmaSlsZones.RemoveAt(index);
            RaisePropertyChanged(nameof(LineSigmaSlsZones));
            ServiceLocator.Current.GetInstance<IMessenger>().Send(new DataChangedMessage(DataChangedType.Module1));
        }

        #endregion

        public LineEnvelopeViewModel(int lineNumber, IEnvelope envelope, IScageFile scageFile)
            : base(scageFile)
        {
            // Number only stores a field, so it can be set before _envelope is assigned.
            Number = lineNumber;
            
            _envelope = envelope;
            _envelope.Number = lineNumber;
            // _phasage must be set before Update, which reads it for the related phases and the
            // zone defaults.
            _phasage = _project.Phasage;

            Update();

            //SLS
            AddSlsLineCommand = new RelayCommand(AddSlsLine);
            RemoveSlsLineCommand = new RelayCommand<ILineSigmaSlsZoneViewModel>(RemoveSlsLine);
        }
    }
}
