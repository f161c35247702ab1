/*
 * Declares an observable wrapper for a rectangular cage that adds no properties; the model, the
 * change callback and the validatable model go straight to the base class.
 */
using System;
using Providers.Validation.ModelValidation.Cage;
using ScageBusinessLibrary.Module2;
using SydeNo.ObservableObjects;

namespace ViewModels.ObservableModels.Cage;

public interface IObservableRectangularCage : IObservableModel<IRectangularCage, IValidatableRectangularCage>
{
}

public class ObservableRectangularCage(IRectangularCage model, Action onChanged, IValidatableRectangularCage validatableModel)
    : ObservableModel<IRectangularCage, IValidatableRectangularCage>(model, onChanged, validatableModel), IObservableRectangularCage
{
}
