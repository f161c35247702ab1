/*
 * Wraps a positioned bar type so its edge distance, a length, and its angle, an Angle, can be
 * edited as observable properties. Each property passes Validate(true) as its validation callback
 * and draws its errors from a member of the validatable model.
 */
using System;
using Providers.Validation.ModelValidation.CircularCage;
using ScageBusinessLibrary.CircularCage;
using SydeNo.ObservableObjects;
using SydeNo.Validation;
using UnitsNet;

namespace ViewModels.ObservableModels.CircularCage;

public class ObservablePositionedBarType : ObservableModel<IPositionedBarType,
    IValidatablePositionedBarType>, IObservablePositionedBarType
{
    public IObservableProperty<Length> EdgeDistance { get; }

    public IObservableProperty<Angle> Alpha { get; }

    public ObservablePositionedBarType(IPositionedBarType model, Action onChanged,
        IValidatablePositionedBarType validatableModel) : base(model, onChanged, validatableModel)
    {
        EdgeDistance = new ObservableProperty<Length>(
            () => Model.EdgeDistance,
            (r) => Model.EdgeDistance = r,
            () => Validate(true),
            () => _validatableModel.EdgeDistance);

        // The property is called Alpha here and in the validatable model, but it reads and writes
        // the model's PolarAngle.
        Alpha = new ObservableProperty<Angle>(
            () => Model.PolarAngle,
            (alpha) => Model.PolarAngle = alpha,
            () => Validate(true),
            () => _validatableModel.Alpha);
    }
}
