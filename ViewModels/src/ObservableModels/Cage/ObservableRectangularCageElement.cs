/*
 * Lets the top and bottom levels of a rectangular cage element, Ztop and Zbottom, be edited as
 * observable lengths. Each one reads and writes the model member with the same name, uses
 * Validate(true) as its validation callback and takes its errors from the matching validatable
 * member.
 */
using System;
using Providers.Validation.ModelValidation.Cage;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.SharedCage;
using SydeNo.ObservableObjects;
using UnitsNet;

namespace ViewModels.ObservableModels.Cage;


public class ObservableRectangularCageElement
    : ObservableModel<IRectangularCageElement, IValidatableRectangularCageElement>, IObservableRectangularCageElement
{
    public IObservableProperty<Length> Ztop { get; }

    public IObservableProperty<Length> Zbottom { get; }

    public ObservableRectangularCageElement(IRectangularCageElement model, Action onChanged, IValidatableRectangularCageElement validatableModel)
        : base(model, onChanged, validatableModel)
    {
        Ztop = new ObservableProperty<Length>(
        () => Model.Ztop,
        (length) => Model.Ztop = length,
        () => Validate(true),
        () => _validatableModel.Ztop);

        // Built the same way as Ztop; setting one level here never changes the other.
        Zbottom = new ObservableProperty<Length>(
        () => Model.Zbottom,
        (length) => Model.Zbottom = length,
        () => Validate(true),
        () => _validatableModel.Zbottom);
    }
}
