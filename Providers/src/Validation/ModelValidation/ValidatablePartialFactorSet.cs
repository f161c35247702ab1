/*
 * Exposes the three partial factors of a factor set as validatable doubles, each required and each
 * held to be strictly greater than zero. Every getter is a delegate, so it reads the model's
 * current value when invoked rather than copying it at construction.
 */
using ScageBusinessLibrary.CalcParameters;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;

namespace Providers.Validation.ModelValidation
{
    public class ValidatablePartialFactorSet : ValidatableModel<IPartialFactorSet>, IValidatablePartialFactorSet
    {
        public IValidatableProperty<double> GammaS { get; }

        public IValidatableProperty<double> AlphaE { get; }
        public IValidatableProperty<double> GammaC { get; }

        public ValidatablePartialFactorSet(IPartialFactorSet model) : base(model)
        {
            GammaS = new ValidatableProperty<double>(() => Model.GammaS);
            // The message is composed inside a delegate, so the localized text is fetched only
            // when the rule asks for it; the symbol fills the shared IsNeededErrorMessage format.
            GammaS.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "γs"), () => true));
            GammaS.Validations.Add(new DoubleGreaterThanZeroValidationRule());

            GammaC = new ValidatableProperty<double>(() => Model.GammaC);
            GammaC.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "γc"), () => true));
            GammaC.Validations.Add(new DoubleGreaterThanZeroValidationRule());

            AlphaE = new ValidatableProperty<double>(() => Model.AlphaE);
            AlphaE.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "αe"), () => true));
            AlphaE.Validations.Add(new DoubleGreaterThanZeroValidationRule());
        }
    }
}
