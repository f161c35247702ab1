/*
 * Exposes a concreting column's X position, Y position and diameter as observable lengths for
 * editing. Each property reads and writes the model member with the same name, passes
 * Validate(true) as its validation callback and takes its errors from the matching member of the
 * validatable model. The model, the onChanged action and the validatable model go to the base
 * class.
 */
using System;
using Providers.Validation.ModelValidation.Cage;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.SharedCage;
using SydeNo.ObservableObjects;
using UnitsNet;

namespace ViewModels.ObservableModels.Cage;


public class ObservableConcretingColumn
    : ObservableModel<IConcretingColumn, IValidatableConcretingColumn>, IObservableConcretingColumn
{
    public IObservableProperty<Length> XPosition { get; }

    public IObservableProperty<Length> YPosition { get; }

    public IObservableProperty<Length> Diameter { get; }

    public ObservableConcretingColumn(IConcretingColumn model, Action onChanged, IValidatableConcretingColumn validatableModel)
        : base(model, onChanged, validatableModel)
    {
        // The lambdas read Model each time they run, so they act on whatever model the base class
        // holds at that moment.
        XPosition = new ObservableProperty<Length>(
        () => Model.XPosition,
        (length) => Model.XPosition = length,
        () => Validate(true),
        () => _validatableModel.XPosition);

        YPosition = new ObservableProperty<Length>(
        () => Model.YPosition,
        (length) => Model.YPosition = length,
        () => Validate(true),
        () => _validatableModel.YPosition);

        Diameter = new ObservableProperty<Length>(
        () => Model.Diameter,
        (length) => Model.Diameter = length,
        () => Validate(true),
        () => _validatableModel.Diameter);
    }
}
