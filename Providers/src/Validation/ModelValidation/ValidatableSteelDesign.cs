/*
 * Validates the steel design inputs Fyk, Es and EpsilonUdEpsilonUk: each is mandatory and must be
 * zero or greater, and the ratio must also stay below 1. The standard annex changes only the label
 * shown in the ratio's error messages.
 */
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation
{
    public class ValidatableSteelDesign : ValidatableModel<ISteel>, IValidatableSteelDesign
    {
        public IValidatableProperty<Pressure> Fyk { get; }
        public IValidatableProperty<Pressure> Es { get; }
        public IValidatableProperty<double> EpsilonUdEpsilonUk { get; }

        public ValidatableSteelDesign(ISteel model, StandardAnnexEnum standard) : base(model, null)
        {
            {
                Fyk = new ValidatableProperty<Pressure>(() => Model.Fyk);
                Fyk.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Fyk"), () => true));
                // Zero passes for Fyk and for Es below; only negative values fail this rule.
                Fyk.Validations.Add(new PressureGreaterOrEqualToZeroValidationRule());

                Es = new ValidatableProperty<Pressure>(() => Model.Es);
                Es.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Es"), () => true));
                Es.Validations.Add(new PressureGreaterOrEqualToZeroValidationRule());
                // The displayed label depends on the annex: French uses "ε ud / ε uk", every
                // other annex "ε ud / A gt".
                var EpsilonUdEpsilonUkName = standard == StandardAnnexEnum.French ? "ε ud / ε uk" : "ε ud / A gt";
                // The label is captured by the message lambdas, so it is fixed at construction
                // even if the annex changes later.
                EpsilonUdEpsilonUk = new ValidatableProperty<double>(() => Model.EpsilonUdEpsilonUk);
                EpsilonUdEpsilonUk.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), EpsilonUdEpsilonUkName), () => true));
                EpsilonUdEpsilonUk.Validations.Add(new DoubleGreaterOrEqualToZeroValidationRule());
                // The bound is 1.0 and the message hard-codes "1" to match, so changing the bound
                // means updating both; for example, 0.9 passes and 1.2 fails.
                EpsilonUdEpsilonUk.Validations.Add(new DoubleIsBelowRule(() => 1.0, true, () => string.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"), EpsilonUdEpsilonUkName, "1")));
            }
        }
    }
}
