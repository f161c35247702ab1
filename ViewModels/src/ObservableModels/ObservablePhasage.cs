/*
 * Exposes the Dtop, Dbottom and Offset lengths of a phasing model's PhasageParameters as
 * observable properties. Getters and setters go through Model.PhasageParameters on every access,
 * so they follow whatever parameters object the model holds at that moment. Every change calls the
 * inherited Validate, and each property takes its validation from the member of the same name on
 * the validatable model.
 */
namespace ViewModels.ObservableModels
{
    using System;
    using ScageBusinessLibrary.Phasage;
    using SydeNo.ObservableObjects;
    using Providers.Validation.ModelValidation;
    using UnitsNet;

    public class ObservablePhasage : ObservableModel<IPhasage,IValidatablePhasage>, IObservablePhasage
    {
        public IObservableProperty<Length> Offset { get; }
        public IObservableProperty<Length> Dbottom { get; }
        public IObservableProperty<Length> Dtop { get; }

        public ObservablePhasage(IPhasage model, Action onChanged, IValidatablePhasage validatableModel) : base(model, onChanged, validatableModel)
        {
            Dtop = new ObservableProperty<Length>(
                getter: () => Model.PhasageParameters.Dtop,
                setter: length => Model.PhasageParameters.Dtop = length,
                onChanged: () => Validate(),
                validation: () => _validatableModel.Dtop);

            Dbottom = new ObservableProperty<Length>(
                getter: () => Model.PhasageParameters.Dbottom,
                setter: length => Model.PhasageParameters.Dbottom = length,
                onChanged: () => Validate(),
                validation: () => _validatableModel.Dbottom);

            // ObservablePhasagePhasesEnvelopes exposes this same Offset on its own, over the same
            // kind of model.
            Offset = new ObservableProperty<Length>(
                getter: () => Model.PhasageParameters.Offset,
                setter: length => Model.PhasageParameters.Offset = length,
                onChanged: () => Validate(),
                validation: () => _validatableModel.Offset);
        }
    }
}
