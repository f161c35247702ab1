/*
 * An observable model for IProjectInfos with validation results; exposes WkMaxCoefficient as a
 * double.
 */
using ScageBusinessLibrary.Options;
using Providers.Validation.ModelValidation;
using SydeNo.ObservableObjects;
using SydeNo.Validation;

namespace ViewModels.ObservableModels;

public interface IObservableProjectInfos : IObservableModel<IProjectInfos, IValidatableProjectInfos>, IValidationResult
{
	IObservableProperty<double> WkMaxCoefficient { get; }
}
