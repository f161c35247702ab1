/*
 * Exposes the top and bottom levels of a circular cage element as observable Length properties
 * that read from and write to the wrapped model. Each edit calls Validate(true) on the base model.
 * Each property takes its validation state from the matching member of the validatable model.
 */
using ScageBusinessLibrary.CircularCage;
using Providers.Validation.ModelValidation.CircularCage;
using System;
using SydeNo.ObservableObjects;
using UnitsNet;
using SydeNo.Validation;

namespace ViewModels.ObservableModels.CircularCage
{
    public class ObservableCircularCageElement : ObservableModel<ICircularCageElement,IValidatableCircularCageElement>, IObservableCircularCageElement
    {
        public IObservableProperty<Length> Ztop { get; }
        public IObservableProperty<Length> Zbottom { get; }

        public ObservableCircularCageElement(ICircularCageElement model, Action onChanged, IValidatableCircularCageElement validatableModel) : base(model, onChanged, validatableModel)
        {
            // The getter reads Model.Ztop on every call, so a value changed directly on the model
            // shows here on the next read. The validation lambda is also evaluated lazily, so it
            // reflects the validator's latest state.
            Ztop = new ObservableProperty<Length>(

                getter: () => Model.Ztop,
                setter: (length) => Model.Ztop = length,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Ztop
                );

            // Built like Ztop; neither property checks the other, so any ordering rule between top
            // and bottom levels is left to the validatable model.
            Zbottom = new ObservableProperty<Length>(

                getter: () => Model.Zbottom,
                setter: (length) => Model.Zbottom = length,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Zbottom
                );
        }
    }
}
