/*
 * Wraps project information, validating only WkMaxCoefficient as a plain double.
 */
using ScageBusinessLibrary.Options;
using SydeNo.Validation;

namespace Providers.Validation.ModelValidation
{
    public interface IValidatableProjectInfos : IValidatableModel<IProjectInfos>
    {
        IValidatableProperty<double> WkMaxCoefficient { get; }

    }
}
