/*
 * Validates a concreting column's X position, Y position and diameter: each must be present and
 * must not be negative. The greater-or-equal rules are built without a message lambda, so their
 * text comes from the rule itself. A diameter of exactly zero passes.
 */
using ScageBusinessLibrary.SharedCage;
using UnitsNet;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using SydeNo.Localisation;


namespace Providers.Validation.ModelValidation.Cage
{
    public class ValidatableConcretingColumn : ValidatableModel<IConcretingColumn>, IValidatableConcretingColumn
    {
        #region properties

        public IValidatableProperty<Length> XPosition { get; }
        public IValidatableProperty<Length> YPosition { get; }
        public IValidatableProperty<Length> Diameter { get; }

        #endregion

        public ValidatableConcretingColumn(IConcretingColumn model)
            : base(model)
        {
            // The mandatory messages for X and Y use the "LeftPosition" and "TopPosition" labels,
            // so the user sees left and top rather than X and Y.
            XPosition = new ValidatableProperty<Length>(() => Model.XPosition);
            XPosition.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("LeftPosition"))
                , () => true));
            XPosition.Validations.Add(new LengthGreaterOrEqualToZeroValidationRule());

            YPosition = new ValidatableProperty<Length>(() => Model.YPosition);
            YPosition.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("TopPosition"))
                , () => true));
            YPosition.Validations.Add(new LengthGreaterOrEqualToZeroValidationRule());

            Diameter = new ValidatableProperty<Length>(() => Model.Diameter);
            Diameter.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("Diameter"))
                , () => true));
            Diameter.Validations.Add(new LengthGreaterOrEqualToZeroValidationRule());
        }
    }
}
