/*
 * Exposes only the Offset of a phasing model's PhasageParameters. It reads and writes Offset on
 * each access, calls the inherited Validate after each change, and takes its validation from the
 * validatable model's Offset member.
 */
namespace ViewModels.ObservableModels
{
    using System;
    using ScageBusinessLibrary.Phasage;
    using SydeNo.ObservableObjects;
    using Providers.Validation.ModelValidation;
    using UnitsNet;

    public class ObservablePhasagePhasesEnvelopes : ObservableModel<IPhasage,IValidatablePhasage>, IObservablePhasagePhasesEnvelopes
    {
        public IObservableProperty<Length> Offset { get; }
        public ObservablePhasagePhasesEnvelopes(IPhasage model, Action onChanged, IValidatablePhasage validatableModel) : base(model, onChanged, validatableModel)
        {
            Offset = new ObservableProperty<Length>(
                getter: () => Model.PhasageParameters.Offset,
                setter: length => Model.PhasageParameters.Offset = length,
                onChanged: () => Validate(),
                validation: () => _validatableModel.Offset);
        }
    }
}
