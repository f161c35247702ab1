/*
 * Wraps project information so its WkMaxCoefficient can be validated: the value must be present
 * and may be zero but not negative.
 */
using ScageBusinessLibrary.Options;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;

namespace Providers.Validation.ModelValidation
{
    public class ValidatableProjectInfos : ValidatableModel<IProjectInfos>, IValidatableProjectInfos
    {
        public IValidatableProperty<double> WkMaxCoefficient
        {
            get;
        }

        public ValidatableProjectInfos(IProjectInfos model) : base(model)
        {
            WkMaxCoefficient = new ValidatableProperty<double>(() => Model.WkMaxCoefficient);

            WkMaxCoefficient.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "WkMaxCoefficient"), () => true));
            // Unlike the partial factors, zero is accepted here; only a negative coefficient
            // breaks this rule.
            WkMaxCoefficient.Validations.Add(new DoubleGreaterOrEqualToZeroValidationRule());
        }
    }
}
