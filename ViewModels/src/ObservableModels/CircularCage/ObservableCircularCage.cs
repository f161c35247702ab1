/*
 * Wraps a circular cage model and its validatable counterpart in the shared ObservableModel base
 * without adding any observable properties; the constructor only forwards the model, change
 * callback and validator.
 */
using ScageBusinessLibrary.CircularCage;
using Providers.Validation.ModelValidation.CircularCage;
using System;
using SydeNo.ObservableObjects;
using UnitsNet;
using SydeNo.Validation;

namespace ViewModels.ObservableModels.CircularCage
{
    public class ObservableCircularCage : ObservableModel<ICircularCage,IValidatableCircularCage>, IObservableCircularCage
    {
        public ObservableCircularCage(ICircularCage model, Action onChanged, IValidatableCircularCage validatableModel) : base(model, onChanged, validatableModel)
        {
        }
    }
}
