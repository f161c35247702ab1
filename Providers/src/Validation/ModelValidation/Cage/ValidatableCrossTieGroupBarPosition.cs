/*
 * Validates a cross-tie group bar position by requiring its integer XPos to be zero or more, and
 * reports a failure with the localized "LeftPosition" label.
 */
using ScageBusinessLibrary.Module2;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using SydeNo.Localisation;

namespace Providers.Validation.ModelValidation.Cage
{
    public class ValidatableCrossTieGroupBarPosition : ValidatableModel<ICrossTieGroupBarPosition>, IValidatableCrossTieGroupBarPosition
    {
        #region properties

        public IValidatableProperty<int> XPos { get; }

        #endregion

        public ValidatableCrossTieGroupBarPosition(ICrossTieGroupBarPosition model)
            : base(model)
        {
            // Negative values fail and zero passes.
            XPos = new ValidatableProperty<int>(() => Model.XPos);
            XPos.Validations.Add(new IntGreaterOrEqualToZeroValidationRule(() => string.Format(LocalizationProvider.Get("IsGreaterOrEqualToZeroErrorMessage"), LocalizationProvider.Get("LeftPosition"))));
        }
    }
}
