namespace ViewModels.ObservableModels
{
    using System;
    using ScageBusinessLibrary.Phasage;
    using SydeNo.ObservableObjects;
    using Providers.Validation.ModelValidation;
    using UnitsNet;

    /// <summary>
    /// Phase offset and rebar covers of one phasage. ObservablePhasagePhasesEnvelopes and
    /// ObservablePhasageSteelSections each wrap a subset of the same parameters.
    /// </summary>
    public class ObservablePhasage : ObservableModel<IPhasage,IValidatablePhasage>, IObservablePhasage
    {
        public IObservableProperty<Length> Offset { get; }
        public IObservableProperty<Length> Dbottom { get; }
        public IObservableProperty<Length> Dtop { get; }

        /// <summary>
        /// All three setters write into PhasageParameters and then validate the whole phasage.
        /// </summary>
        public ObservablePhasage(IPhasage model, Action onChanged, IValidatablePhasage validatableModel) : base(model, onChanged, validatableModel)
        {
            Dtop = new ObservableProperty<Length>(
                getFunction: () => Model.PhasageParameters.Dtop,
                setAction: length => Model.PhasageParameters.Dtop = length,
                onValueChanged: () => Validate(),
                getOwnValidationResult: () => _validatableModel.Dtop);

            Dbottom = new ObservableProperty<Length>(
                getFunction: () => Model.PhasageParameters.Dbottom,
                setAction: length => Model.PhasageParameters.Dbottom = length,
                onValueChanged: () => Validate(),
                getOwnValidationResult: () => _validatableModel.Dbottom);

            Offset = new ObservableProperty<Length>(
                getFunction: () => Model.PhasageParameters.Offset,
                setAction: length => Model.PhasageParameters.Offset = length,
                onValueChanged: () => Validate(),
                getOwnValidationResult: () => _validatableModel.Offset);
        }
    }
}
