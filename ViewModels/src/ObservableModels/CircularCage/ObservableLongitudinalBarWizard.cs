/*
 * Wraps the settings of a circular longitudinal bar wizard as observable properties: N as an
 * integer, Position as a length and AlphaZero as an angle. Each reads and writes the model member
 * of the same name, passes Validate(true) as the validation callback and draws its errors from the
 * same-named member of the validatable model. The constructor comes before the property
 * declarations, which works because declaration order does not matter in C#.
 */
using System;
using Providers.Validation.ModelValidation.CircularCage;
using ScageBusinessLibrary.CircularCage;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels.CircularCage;

public class ObservableLongitudinalBarWizard : ObservableModel<ICircularLongitudinalBarWizard,
        IValidatableCircularLongitudinalBarWizard>, IObservableLongitudinalBarWizard
{
    public ObservableLongitudinalBarWizard(ICircularLongitudinalBarWizard model, Action onChanged,
        IValidatableCircularLongitudinalBarWizard validatableModel) : base(model, onChanged, validatableModel)
    {
        N = new ObservableProperty<int>(
            () => Model.N,
            (n) => Model.N = n,
            () => Validate(true),
            () => _validatableModel.N);

        Position = new ObservableProperty<Length>(
            () => Model.Position,
            (pos) => Model.Position = pos,
            () => Validate(true),
            () => _validatableModel.Position);

        AlphaZero = new ObservableProperty<Angle>(
            () => Model.AlphaZero,
            (alpha) => Model.AlphaZero = alpha,
            () => Validate(true),
            () => _validatableModel.AlphaZero);
    }

    /// <summary>
    /// These are get-only auto-properties, so they can be assigned only in a constructor; the
    /// constructor above assigns all three.
    /// </summary>
    public IObservableProperty<int> N { get; }

    public IObservableProperty<Length> Position { get; }

    public IObservableProperty<Angle> AlphaZero { get; }
}
