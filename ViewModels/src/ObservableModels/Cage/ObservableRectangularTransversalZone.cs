/*
 * Presents a rectangular transversal zone's top level and stirrup spacing as observable lengths.
 * Both read and write the model members with the same names, pass Validate(true) as the validation
 * callback and point to the validatable model's Ztop or Spacing for errors.
 */
using System;
using Providers.Validation.ModelValidation.Cage;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.SharedCage;
using SydeNo.ObservableObjects;
using UnitsNet;

namespace ViewModels.ObservableModels.Cage;

public class ObservableRectangularTransversalZone
    : ObservableModel<IRectangularTransversalZone, IValidatableRectangularTransversalZone>, IObservableRectangularTransversalZone
{
    public IObservableProperty<Length> Ztop { get; }

    public IObservableProperty<Length> Spacing { get; }

    public ObservableRectangularTransversalZone(IRectangularTransversalZone model, Action onChanged, IValidatableRectangularTransversalZone validatableModel)
        : base(model, onChanged, validatableModel)
    {
        Ztop = new ObservableProperty<Length>(
        () => Model.Ztop,
        (length) => Model.Ztop = length,
        () => Validate(true),
        () => _validatableModel.Ztop);

        // Spacing uses the same pattern as Ztop, with its own model and validatable members.
        Spacing = new ObservableProperty<Length>(
        () => Model.Spacing,
        (length) => Model.Spacing = length,
        () => Validate(true),
        () => _validatableModel.Spacing);
    }
}
