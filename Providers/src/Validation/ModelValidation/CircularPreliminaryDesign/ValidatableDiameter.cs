/*
 * Wraps a single diameter value for validation, requiring it to be present and then greater than
 * zero. The preliminary design parameters build one of these per entry in their diameter list.
 */
using ScageBusinessLibrary.PreliminaryDesign;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularPreliminaryDesign
{
    public class ValidatableDiameter : ValidatableModel<IDiameter>, IValidatableDiameter
    {
        public IValidatableProperty<Length> Value { get; }

        public ValidatableDiameter(IDiameter model) : base(model)
        {
            Value = new ValidatableProperty<Length>(() => { return Model.Value; });
            // Rules are added in this order, with the presence check before the greater-than-zero
            // check.
            Value.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("Diameter")), () => true));
            Value.Validations.Add(new LengthGreaterThanZeroValidationRule(() => string.Format(LocalizationProvider.Get("IsGreaterThanZeroErrorMessage"), LocalizationProvider.Get("diameter_"))));
        }
    }
}
