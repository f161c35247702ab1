/*
 * Wraps a circular section geometry so its diameter can be edited as an observable length. The
 * length reads and writes the model on each access, calls Validate(true) after a change and takes
 * its validation state from the validatable model's Diameter.
 */
using ScageBusinessLibrary.CalcParameters;
using Providers.Validation.ModelValidation;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;
using System;

namespace ViewModels.ObservableModels
{
    public class ObservableCircularSectionGeometry : ObservableModel<ICircularSectionGeometry, IValidatableCircularSectionGeometry>, IObservableCircularSectionGeometry
    {
        public IObservableProperty<Length> Diameter { get; }

        public ObservableCircularSectionGeometry(ICircularSectionGeometry model, Action onChanged, IValidatableCircularSectionGeometry validatableModel)
            : base(model, onChanged, validatableModel) 
        {
            Diameter = new ObservableProperty<Length>(
                getter: () => Model.Diameter,
                setter: length => Model.Diameter = length,
                onChanged: () => Validate(true),
                validation: () => _validatableModel.Diameter
                );
        }
    }
}
