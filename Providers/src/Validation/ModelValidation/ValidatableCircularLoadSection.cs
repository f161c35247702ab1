/*
 * Exposes eight components of a circular load section as validatable properties: N, Mx, My, Vx and
 * Vy from the ULS torsor, and N, Mx and My from the SLS torsor. Each property reads the model
 * through a delegate. Each carries one mandatory rule whose condition delegate always returns
 * true. The rule's message fills the localized IsNeededErrorMessage template with the component
 * name and the localized state label.
 */
using ScageBusinessLibrary.Loads;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;

namespace Providers.Validation.ModelValidation
{
    public class ValidatableCircularLoadSection : ValidatableModel<ICircularLoadsSection>, IValidatableCircularLoadSection
    {
        public ValidatableCircularLoadSection(ICircularLoadsSection model) : base(model)
        {
            NUls = new ValidatableProperty<UnitsNet.Force>(() => Model.UlsTorsor.N);
            NUls.Validations.Add(new ForceMandatoryRule(
                () => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), $"N {LocalizationProvider.Get("Uls")}"),
                () => true));
            // MxNeg is used when its numeric value is nonzero, otherwise MxPos. MxNeg 0 with MxPos
            // 120 gives 120, and MxNeg -80 with MxPos 120 gives -80. When both are zero, MxPos,
            // which is zero, is returned.
            MxUls = new ValidatableProperty<UnitsNet.Torque>(() =>
            {
                if (Model.UlsTorsor.MxNeg.Value != 0)
                {
                    return Model.UlsTorsor.MxNeg;
                }

                return Model.UlsTorsor.MxPos;
            });
            MxUls.Validations.Add(new TorqueMandatoryRule(
                () => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), $"Mx {LocalizationProvider.Get("Uls")}"),
                () => true));
            // My uses the same rule: MyNeg when nonzero, otherwise MyPos.
            MyUls = new ValidatableProperty<UnitsNet.Torque>(() => {
                if (Model.UlsTorsor.MyNeg.Value != 0)
                {
                    return Model.UlsTorsor.MyNeg;
                }

                return Model.UlsTorsor.MyPos;
            });
            MyUls.Validations.Add(new TorqueMandatoryRule(
                () => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), $"My {LocalizationProvider.Get("Uls")}"),
                () => true));
            // Vx and Vy read the ULS torsor directly and have no SLS counterparts in this class.
            VxUls = new ValidatableProperty<UnitsNet.Force>(() => Model.UlsTorsor.Vx);
            VxUls.Validations.Add(new ForceMandatoryRule(
                () => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), $"Vx {LocalizationProvider.Get("Uls")}"),
                () => true));
            VyUls = new ValidatableProperty<UnitsNet.Force>(() => Model.UlsTorsor.Vy);
            VyUls.Validations.Add(new ForceMandatoryRule(
                () => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), $"Vy {LocalizationProvider.Get("Uls")}"),
                () => true));
            // The SLS properties repeat the ULS pattern with the Sls label.
            NSls = new ValidatableProperty<UnitsNet.Force>(() => Model.SlsTorsor.N);
            NSls.Validations.Add(new ForceMandatoryRule(
                () => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), $"N {LocalizationProvider.Get("Sls")}"),
                () => true));
            // The SLS moments use the same choice of Neg when nonzero, otherwise Pos, taken from
            // SlsTorsor.
            MxSls = new ValidatableProperty<UnitsNet.Torque>(() =>
            {
                if (Model.SlsTorsor.MxNeg.Value != 0)
                {
                    return Model.SlsTorsor.MxNeg;
                }

                return Model.SlsTorsor.MxPos;
            });
            MxSls.Validations.Add(new TorqueMandatoryRule(
                () => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), $"Mx {LocalizationProvider.Get("Sls")}"),
                () => true));
            MySls = new ValidatableProperty<UnitsNet.Torque>(() =>
            {
                if (Model.SlsTorsor.MyNeg.Value != 0)
                {
                    return Model.SlsTorsor.MyNeg;
                }

                return Model.SlsTorsor.MyPos;
            });
            MySls.Validations.Add(new TorqueMandatoryRule(
                () => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), $"My {LocalizationProvider.Get("Sls")}"),
                () => true));
        }

        public IValidatableProperty<UnitsNet.Force> NUls { get; }



        public IValidatableProperty<UnitsNet.Torque> MxUls { get; }


        public IValidatableProperty<UnitsNet.Torque> MyUls { get; }


        public IValidatableProperty<UnitsNet.Force> VxUls { get; }


        public IValidatableProperty<UnitsNet.Force> VyUls { get; }


        public IValidatableProperty<UnitsNet.Force> NSls { get; }


        public IValidatableProperty<UnitsNet.Torque> MxSls { get; }


        public IValidatableProperty<UnitsNet.Torque> MySls { get; }
    }
}
