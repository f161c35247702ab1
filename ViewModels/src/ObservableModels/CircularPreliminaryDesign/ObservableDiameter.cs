/*
 * Exposes the value of a diameter model as a single observable Length. It reads and writes
 * Model.Value directly, calls Validate(true) after every change, and takes its error state from
 * the validatable model's Value member.
 */
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.PreliminaryDesign;
using Providers.Validation.ModelValidation.CircularPreliminaryDesign;
using System;
using SydeNo.ObservableObjects;
using UnitsNet;
using SydeNo.Validation;

namespace ViewModels.ObservableModels.CircularPreliminaryDesign
{
    public class ObservableDiameter : ObservableModel<IDiameter,IValidatableDiameter>, IObservableDiameter
    {
        public IObservableProperty<Length> Value { get; }

        public ObservableDiameter(IDiameter model, Action onChanged, IValidatableDiameter validatableModel) : base(model, onChanged, validatableModel)
        {
            // No bounds are enforced here; a zero or negative diameter is stored on the model as
            // given, and only validation reports it.
            Value = new ObservableProperty<Length>(

                getter: () => Model.Value,
                setter: (length) => Model.Value = length,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Value
                );
        }
    }
}
