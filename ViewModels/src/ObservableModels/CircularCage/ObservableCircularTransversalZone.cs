/*
 * Presents a circular transversal zone's top level and spacing as observable lengths. Each reads
 * and writes the model member with the same name, passes Validate(true) as the validation callback
 * and draws its errors from the matching validatable member. UnitsNet.Length is spelled out in
 * full because that namespace is not imported here.
 */
using System;
using Providers.Validation.ModelValidation.CircularCage;
using ScageBusinessLibrary.CircularCage;
using SydeNo.ObservableObjects;
using SydeNo.Validation;

namespace ViewModels.ObservableModels.CircularCage;

public class ObservableCircularTransversalZone : ObservableModel<ICircularTransversalZone,
        IValidatableCircularTransversalZone>, IObservableCircularTransversalZone
{
    public IObservableProperty<UnitsNet.Length> Ztop { get; }

    public IObservableProperty<UnitsNet.Length> Spacing { get; }

    public ObservableCircularTransversalZone(ICircularTransversalZone model, Action onChanged,
        IValidatableCircularTransversalZone validatableModel) : base(model, onChanged, validatableModel)
    {
        Ztop = new ObservableProperty<UnitsNet.Length>(
            () => Model.Ztop,
            (length) => Model.Ztop = length,
            () => Validate(true),
            () => _validatableModel.Ztop);

        // Same pattern as Ztop; the only differences are the lambda parameter name and the members
        // it targets.
        Spacing = new ObservableProperty<UnitsNet.Length>(
            () => Model.Spacing,
            (spacing) => Model.Spacing = spacing,
            () => Validate(true),
            () => _validatableModel.Spacing);
    }
}
