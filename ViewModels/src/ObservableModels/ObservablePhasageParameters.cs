/*
 * Wraps phasage parameters so the maximum calculation step is an observable length. It reads and
 * writes the model on each access, calls Validate(true) after a change and reports the validatable
 * model's MaxCalculationStep state.
 */
using System;
using ScageBusinessLibrary.Phasage;
using Providers.Validation.ModelValidation;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels
{
    public class ObservablePhasageParameters : ObservableModel<IPhasageParameters, IValidatablePhasageParameters>, IObservablePhasageParameters
    {
        public IObservableProperty<Length> MaxCalculationStep { get; }

        public ObservablePhasageParameters(IPhasageParameters model, Action onChanged, IValidatablePhasageParameters validatableModel)
            : base(model, onChanged, validatableModel) 
        {
            MaxCalculationStep = new ObservableProperty<Length>(
               getter: () => Model.MaxCalculationStep,
               setter: length => Model.MaxCalculationStep = length,
               onChanged: () => Validate(true),
               validation: () => _validatableModel.MaxCalculationStep
               );
        }
    }
}
