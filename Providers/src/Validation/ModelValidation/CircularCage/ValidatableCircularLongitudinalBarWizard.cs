/*
 * Validates the inputs of a wizard for circular longitudinal bars: a count N, a radial position
 * and a starting angle AlphaZero. N has a mandatory rule and a greater-than-zero rule. Position
 * has mandatory and greater-than-zero rules, plus an upper bound equal to the section radius minus
 * the minimal wall distance supplied by the caller. AlphaZero is only checked for presence. The
 * unit system used in messages comes from hasEnumSystem rather than from project infos.
 */
using System;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using Providers.DataFormater;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularCage
{
    public class ValidatableCircularLongitudinalBarWizard : ValidatableModel<ICircularLongitudinalBarWizard>,
        IValidatableCircularLongitudinalBarWizard
    {
        public ValidatableCircularLongitudinalBarWizard(ICircularLongitudinalBarWizard model, ICalculationParameters calcParam, Func<Length> getMinimalDistanceWithWall, IHasEnumSystem hasEnumSystem) : base(model)
        {
            N = new ValidatableProperty<int>(() => Model.N);
            N.Validations.Add(new IntMandatoryRule(() =>
                string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "N"),()=>true));
            N.Validations.Add(new IntGreaterToZeroValidationRule(() =>
                string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "N")));

            Position = new ValidatableProperty<Length>(() => Model.Position);
            Position.Validations.Add(new LengthMandatoryRule(() =>
                string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("Position")),()=>true));
            Position.Validations.Add(new LengthGreaterThanZeroValidationRule(() =>
                string.Format(LocalizationProvider.Get("IsGreaterThanZeroErrorMessage"),
                    LocalizationProvider.Get("Position"))));
            // The bound is the radius minus the wall clearance, evaluated at validation time: a
            // 100 cm diameter and a 5 cm minimal wall distance give 50 − 5 = 45 cm.
            // getMinimalDistanceWithWall is invoked again for the message, so the message matches
            // the check as long as the delegate's value does not change in between.
            Position.Validations.Add(new LengthIsBelowValueRule(
                () => calcParam.CircularSectionGeometry.Diameter / 2 - getMinimalDistanceWithWall.Invoke(),
                false, () =>
                {
                    // Formats the same computed bound in centimetre style for the chosen unit
                    // system, so the message states the limit the position must stay below.
                    var txt = new CentimeterLengthDataFormater()
                    {
                        Value = calcParam.CircularSectionGeometry.Diameter / 2 - getMinimalDistanceWithWall.Invoke()
                    };
                    return string.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"),
                        LocalizationProvider.Get("Position"),
                        txt.Get(hasEnumSystem.UnitSystem) + " " +
                        CentimeterLengthDataFormater.GetUnit(hasEnumSystem.UnitSystem));
                }));

            // Only presence is checked for the starting angle; no range is enforced here.
            AlphaZero = new ValidatableProperty<Angle>(() => Model.AlphaZero);
            AlphaZero.Validations.Add(new AngleMandatoryRule(() =>
                string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "α 0"),()=>true));

        }
        /// <summary>
        /// These get-only properties are declared after the constructor but assigned in it, and the
        /// property objects are not replaced afterwards.
        /// </summary>
        public IValidatableProperty<int> N { get; }
        public IValidatableProperty<Length> Position { get; }
        public IValidatableProperty<Angle> AlphaZero { get; }
    }
}
