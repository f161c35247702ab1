/*
 * Validates one SLS sigma zone: the left and right sigma values, the left and right WkMax values,
 * and the level. Only the mandatory rules depend on validateSigmaZones; the range rules are
 * attached in every case. The flag is captured by the condition lambdas, so it is fixed for the
 * object's lifetime.
 */
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using ScageBusinessLibrary.Phasage;
using UnitsNet;

namespace Providers.Validation.ModelValidation
{
    public class ValidatableSigmaSlsZone : ValidatableModel<ISigmaSlsZone>, IValidatableSigmaSlsZone
    {
        public IValidatableProperty<Length> Level { get; }
        public IValidatableProperty<Length> WkMaxLeft { get; }
        public IValidatableProperty<Length> WkMaxRight { get; }
        public IValidatableProperty<Pressure> SigmaSlsLeft { get; }
        public IValidatableProperty<Pressure> SigmaSlsRight { get; }

        public ValidatableSigmaSlsZone(ISigmaSlsZone model, bool validateSigmaZones = true) : base(model, null)
        {
            SigmaSlsLeft = new ValidatableProperty<Pressure>(() => Model.SigmaSlsLeft);
            // When validateSigmaZones is false, the mandatory check is switched off through its
            // condition, while the greater-than-zero rule below stays attached. The message uses
            // the raw property name, not a localized label.
            SigmaSlsLeft.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "SigmaSlsLeft"), () => validateSigmaZones));
            SigmaSlsLeft.Validations.Add(new PressureGreaterThanZeroValidationRule());
            
            SigmaSlsRight = new ValidatableProperty<Pressure>(() => Model.SigmaSlsRight);
            SigmaSlsRight.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "SigmaSlsRight"), () => validateSigmaZones));
            SigmaSlsRight.Validations.Add(new PressureGreaterThanZeroValidationRule());

            WkMaxLeft = new ValidatableProperty<Length>(() => Model.WkMaxLeft);
            // WkMax values have no mandatory rule, and zero is accepted; only negative values
            // fail.
            WkMaxLeft.Validations.Add(new LengthGreaterOrEqualToZeroValidationRule());
            
            WkMaxRight = new ValidatableProperty<Length>(() => Model.WkMaxRight);
            WkMaxRight.Validations.Add(new LengthGreaterOrEqualToZeroValidationRule());

            Level = new ValidatableProperty<Length>(() => Model.Level);
            // Level has a mandatory rule only, so any sign, including negative, is accepted.
            Level.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Level"), () => validateSigmaZones));
        }
    }
}
