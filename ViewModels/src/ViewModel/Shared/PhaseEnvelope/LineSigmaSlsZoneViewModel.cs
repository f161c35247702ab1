/*
 * Wraps one SLS stress zone for editing. The constructor builds an ObservableSigmaSlsZone around
 * the model, the change callback from the owning envelope line, a ValidatableSigmaSlsZone and the
 * project infos, and validates it once. The level, crack width and stress properties the view
 * binds to are all taken from that object.
 */
using System;
using Providers.Validation.ModelValidation;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Phasage;
using SydeNo.ModelUtils;
using SydeNo.ObservableObjects;
using SydeNo.ViewModels;
using UnitsNet;
using ViewModels.ObservableModels;
using ViewModels.Shared;

// ReSharper disable CheckNamespace

namespace ViewModels.ViewModel.Shared.PhaseEnvelope
{
    public class LineSigmaSlsZoneViewModel : UndoableDataVm<IScageFile>, ILineSigmaSlsZoneViewModel
    {
        public IObservableSigmaSlsZone ValidatableSigmaSlsZone { get; }

        /// <summary>
        /// Read from the project infos on every access, so it follows a change of the project's
        /// unit system.
        /// </summary>
        public EnumUnitSystem UnitSystem => _projectInfos.UnitSystem;

        #region Cstor

        public LineSigmaSlsZoneViewModel(ISigmaSlsZone sigmaSlsZone, IScageFile scageFile, Action onChanged)
            : base(scageFile)
        {
            // onChanged is the callback passed by the envelope line, which sends a Module1
            // DataChangedMessage.
            ValidatableSigmaSlsZone = new ObservableSigmaSlsZone(sigmaSlsZone, onChanged, new ValidatableSigmaSlsZone(sigmaSlsZone, true), _projectInfos);
            ValidatableSigmaSlsZone.Validate(false);
        }

        #endregion

        #region Public methods

        public override void Refresh()
        {
            // Calls base.Update rather than base.Refresh, then raises UnitSystem so unit-dependent
            // displays re-read it.
            base.Update();
            RaisePropertyChanged(nameof(UnitSystem));
        }

        #endregion

        #region Properties

        private IProjectInfos _projectInfos => _context.ProjectInfos;

        public IObservableProperty<Length> Level => ValidatableSigmaSlsZone.Level;

        public IObservableProperty<Length> WkMaxLeft => ValidatableSigmaSlsZone.WkMaxLeft;

        public IObservableProperty<Length> WkMaxRight => ValidatableSigmaSlsZone.WkMaxRight;

        public IObservableProperty<Pressure> SigmaSlsLeft => ValidatableSigmaSlsZone.SigmaSlsLeft;

        public IObservableProperty<Pressure> SigmaSlsRight => ValidatableSigmaSlsZone.SigmaSlsRight;

        #endregion
    }
}
