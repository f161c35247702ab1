/*
 * Wraps a partial factor set whose three factors, GammaS, AlphaE and GammaC, are validated as
 * plain doubles without units.
 */
using ScageBusinessLibrary.CalcParameters;
using SydeNo.Validation;

namespace Providers.Validation.ModelValidation
{

    public interface IValidatablePartialFactorSet : IValidatableModel<IPartialFactorSet>
    {
        IValidatableProperty<double> GammaS { get; }

        IValidatableProperty<double> AlphaE { get; }

        IValidatableProperty<double> GammaC { get; }
    }
}
