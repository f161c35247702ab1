/*
 * Presents the top and bottom levels of a circular longitudinal bar as observable lengths. Both go
 * directly to the same-named model members, pass Validate(true) as the validation callback and
 * draw their errors from the matching validatable members. Length is written as UnitsNet.Length
 * because this file does not import that namespace.
 */
using System;
using Providers.Validation.ModelValidation.CircularCage;
using ScageBusinessLibrary.CircularCage;
using SydeNo.ObservableObjects;
using SydeNo.Validation;

namespace ViewModels.ObservableModels.CircularCage;

public class ObservableCircularLongitudinalBar : ObservableModel<ICircularLongitudinalBar,
        IValidatableCircularLongitudinalBar>, IObservableCircularLongitudinalBar
{
    public IObservableProperty<UnitsNet.Length> Ztop { get; }

    public IObservableProperty<UnitsNet.Length> Zbottom { get; }

    public ObservableCircularLongitudinalBar(ICircularLongitudinalBar model, Action onChanged,
        IValidatableCircularLongitudinalBar validatableModel) : base(model, onChanged, validatableModel)
    {
        Ztop = new ObservableProperty<UnitsNet.Length>(
            () => Model.Ztop,
            (length) => Model.Ztop = length,
            () => Validate(true),
            () => _validatableModel.Ztop);

        // Mirrors Ztop exactly; nothing here ties the bottom level to the top.
        Zbottom = new ObservableProperty<UnitsNet.Length>(
            () => Model.Zbottom,
            (length) => Model.Zbottom = length,
            () => Validate(true),
            () => _validatableModel.Zbottom);
    }
}
