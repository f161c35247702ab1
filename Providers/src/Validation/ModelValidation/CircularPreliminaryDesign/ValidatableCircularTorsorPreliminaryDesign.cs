/*
 * Wraps a circular loading torsor used in preliminary design for validation. It exposes N, Mx, My,
 * Vx and Vy as validatable properties, and each one carries a mandatory-value rule whose localized
 * message names the component.
 */
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Shared;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularPreliminaryDesign
{
    public class ValidatableCircularTorsorPreliminaryDesign : ValidatableModel<ICircularTorsorPreliminaryDesign>, IValidatableCircularTorsorPreliminaryDesign
    {
        public IValidatableProperty<Force> N { get; }
        public IValidatableProperty<Torque> Mx { get; }
        public IValidatableProperty<Torque> My { get; }
        public IValidatableProperty<Force> Vx { get; }
        public IValidatableProperty<Force> Vy { get; }

        public ValidatableCircularTorsorPreliminaryDesign(ICircularTorsorPreliminaryDesign model) : base(model)
        {
            N = new ValidatableProperty<Force>(() => { return Model.CircularTorsor.N; });
            N.Validations.Add(new ForceMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "N"), () => true));

            // Mx and My read MxPos and MyPos of the underlying torsor, so those are the fields
            // their mandatory rules check.
            Mx = new ValidatableProperty<Torque>(() => { return Model.CircularTorsor.MxPos; });
            Mx.Validations.Add(new TorqueMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Mx"), () => true));

            My = new ValidatableProperty<Torque>(() => { return Model.CircularTorsor.MyPos; });
            My.Validations.Add(new TorqueMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "My"), () => true));

            // The shear properties are given a second delegate, true only for a Uls combination,
            // which N, Mx and My do not receive. It reads Model.Combination on each call, so
            // changing the combination changes its result.
            Vx = new ValidatableProperty<Force>(() => { return Model.CircularTorsor.Vx; }, () => Model.Combination == EnumSlsUls.Uls);
            Vx.Validations.Add(new ForceMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Vx"), () => true));

            Vy = new ValidatableProperty<Force>(() => { return Model.CircularTorsor.Vy; }, () => Model.Combination == EnumSlsUls.Uls);
            Vy.Validations.Add(new ForceMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Vy"), () => true));
        }
    }
}
