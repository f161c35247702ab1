/*
 * Presents the top and bottom levels of a rectangular longitudinal bar as two observable lengths.
 * Every read and write goes directly to the same-named model member. Each property passes
 * Validate(true) as its validation callback and points to the validatable model's Ztop or Zbottom
 * for its errors.
 */
using System;
using Providers.Validation.ModelValidation.Cage;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.SharedCage;
using SydeNo.ObservableObjects;
using UnitsNet;

namespace ViewModels.ObservableModels.Cage;

public class ObservableRectangularLongitudinalBar
    : ObservableModel<IRectangularLongitudinalBar, IValidatableRectangularLongitudinalBar>, IObservableRectangularLongitudinalBar
{
    public IObservableProperty<Length> Ztop { get; }

    public IObservableProperty<Length> Zbottom { get; }

    public ObservableRectangularLongitudinalBar(IRectangularLongitudinalBar model, Action onChanged, IValidatableRectangularLongitudinalBar validatableModel)
        : base(model, onChanged, validatableModel)
    {
        Ztop = new ObservableProperty<Length>(
        () => Model.Ztop,
        (length) => Model.Ztop = length,
        () => Validate(true),
        () => _validatableModel.Ztop);

        // Independent of Ztop: the two properties share only the model and the validation
        // callback.
        Zbottom = new ObservableProperty<Length>(
        () => Model.Zbottom,
        (length) => Model.Zbottom = length,
        () => Validate(true),
        () => _validatableModel.Zbottom);
    }
}
