/*
 * Validates a transversal zone of a circular cage: its top level and its spacing. Ztop is compared
 * with the level range of the parent cage element, below that element's Ztop and above its
 * Zbottom, with areLimitsNeeded passed as the condition of these rules. Spacing has a mandatory
 * rule and a non-negative rule. It is also compared with the minimal distance between transversal
 * zone levels from the parent circular cage's properties, which is the value the cage properties
 * wrapper validates.
 */
using System;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.SharedCage;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularCage
{
    public class ValidatableCircularTransversalZone  : ValidatableModel<ICircularTransversalZone>,
        IValidatableCircularTransversalZone
    {
        public IValidatableProperty<Length> Ztop { get; }

        public ValidatableCircularTransversalZone(ICircularTransversalZone model, Func<bool> areLimitsNeeded) : base(model)
        {
            Ztop = new ValidatableProperty<Length>(() => Model.Ztop);
            Ztop.Validations.Add(new LengthMandatoryRule(() =>
                string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Ztop"),areLimitsNeeded));
            // Both bounds are read from Model.ParentCageElement when the rule runs, so the zone
            // follows later edits to its parent element; the parent must be set by then.
            Ztop.Validations.Add(new LengthIsBelowValueRule(() => Model.ParentCageElement.Ztop,true, 
                () => string.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"),
                    "z"+LocalizationProvider.Get("Top"), LocalizationProvider.Get("ElementZtop")),()=> areLimitsNeeded()));
            Ztop.Validations.Add(new LengthIsAboveValueRule(() => Model.ParentCageElement.Zbottom, false, () =>
                string.Format(LocalizationProvider.Get("ShouldBeAboveErrorMessage"),"z"+ LocalizationProvider.Get("Top"),
                    LocalizationProvider.Get("ElementZbottom")),()=> areLimitsNeeded()));

            // With a minimal distance of 10 cm between zone levels, a spacing of 8 cm fails the
            // third rule even though it passes the non-negative check.
            Spacing = new ValidatableProperty<Length>(() => Model.Spacing);
            Spacing.Validations.Add(new LengthMandatoryRule(() =>
                string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("Spacing")),()=>true));
            // This rule is given no message delegate, unlike every other rule in this class.
            Spacing.Validations.Add(new LengthGreaterOrEqualToZeroValidationRule());
            Spacing.Validations.Add(new LengthIsAboveValueRule(() => Model.ParentCircularCage.CageProperties.MinimalDistanceBetweenTransversalZoneLevels,true,
                () => string.Format(LocalizationProvider.Get("ShouldBeAboveErrorMessage"),
                    LocalizationProvider.Get("Spacing"), LocalizationProvider.Get("MinimalDistanceBetweenZone")),areLimitsNeeded));
        }


        public IValidatableProperty<Length> Spacing { get; }
    }
}
