/*
 * Wraps rectangular design parameters for validation: ULS and SLS load effects, cover on both
 * faces, SLS stresses, equivalent bar diameters and practical steel areas each become a
 * validatable property whose getter reads the model through a delegate. The section geometry is
 * held separately so the thickness limit on cover is read when the rule runs. The diameter rules
 * depend on the model's SLS situation, checked each time their condition runs.
 * IsValidatedForCalculationDetails combines only the level and load properties.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Wall;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation
{
    public class ValidatableRectangularDesignParameters : ValidatableModel<IRectangularDesignParameters>, IValidatableRectangularDesignParameters
    {
        /// <summary>
        /// Supplies the thickness used as the upper bound for both cover distances; it does not
        /// come from the model.
        /// </summary>
        private readonly IRectangularSectionGeometry _geometry;

        public IValidatableProperty<Length> Level { get; }

        public IValidatableProperty<Force> NUls { get; }
        public IValidatableProperty<Torque> MUls { get; }
        public IValidatableProperty<Force> VUls { get; }

        public IValidatableProperty<Force> NSls { get; }
        public IValidatableProperty<Torque> MSls { get; }

        public IValidatableProperty<Length> Dbottom { get; }
        public IValidatableProperty<Length> Dtop { get; }

        public IValidatableProperty<Pressure> SlsSigmaLeft { get; }
        public IValidatableProperty<Pressure> SlsSigmaRight { get; }

        public IValidatableProperty<Length> PhiEqTop { get; }
        public IValidatableProperty<Length> PhiEqBottom { get; }

        public IValidatableProperty<double> GammaM { get; }

        public IValidatableProperty<Area> AsLeft { get; }

        public IValidatableProperty<Area> AsRight { get; }

        /// <summary>
        /// Can be true while cover, stresses, diameters or steel areas are invalid, since only
        /// these six properties are consulted.
        /// </summary>
        public bool IsValidatedForCalculationDetails
        {
            get
            {
                return Level.IsValid && MUls.IsValid && MSls.IsValid && NUls.IsValid && NSls.IsValid && VUls.IsValid;
            }
        }

        public ValidatableRectangularDesignParameters(IRectangularDesignParameters model, IRectangularSectionGeometry geometry) : base(model)
        {
            _geometry = geometry;
            // Level is wrapped without any rule in this constructor, so its IsValid comes from
            // ValidatableProperty itself.
            Level = new ValidatableProperty<Length>(() => Model.LoadSection.Level);
            NUls = new ValidatableProperty<Force>(() => Model.LoadSection.Uls.N);
            NUls.Validations.Add(new ForceMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "N " + LocalizationProvider.Get("Uls")), () => true));
            VUls = new ValidatableProperty<Force>(() => Model.LoadSection.Uls.V);
            VUls.Validations.Add(new ForceMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "V " + LocalizationProvider.Get("Uls")), () => true));
            // One moment is validated per state: the negative moment is used whenever its raw
            // Value is not zero, otherwise the positive one. For MNeg -80 and MPos 120 the
            // property holds -80; for MNeg 0 and MPos 120 it holds 120. Only the mandatory rule is
            // attached, so no rule constrains the sign.
            MUls = new ValidatableProperty<Torque>(() => Model.LoadSection.Uls.MNeg.Value != 0 ? Model.LoadSection.Uls.MNeg : Model.LoadSection.Uls.MPos);
            MUls.Validations.Add(new TorqueMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "M " + LocalizationProvider.Get("Uls")), () => true));

            NSls = new ValidatableProperty<Force>(() => Model.LoadSection.Sls.N);
            NSls.Validations.Add(new ForceMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "N " + LocalizationProvider.Get("Sls")), () => true));
            // Same selection for SLS: a nonzero MNeg takes precedence over MPos.
            MSls = new ValidatableProperty<Torque>(() => Model.LoadSection.Sls.MNeg.Value != 0 ? Model.LoadSection.Sls.MNeg : Model.LoadSection.Sls.MPos);
            MSls.Validations.Add(new TorqueMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "M " + LocalizationProvider.Get("Sls")), () => true));

            // Dbottom gets its required and non-negative rules here; its thickness bound is added
            // further down, after the SlsSigmaLeft rules.
            Dbottom = new ValidatableProperty<Length>(() => Model.SteelPositionModule1.Dbottom);
            Dbottom.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "d " + LocalizationProvider.Get("Left")), () => true));
            Dbottom.Validations.Add(new LengthGreaterOrEqualToZeroValidationRule());

            Dtop = new ValidatableProperty<Length>(() => Model.SteelPositionModule1.Dtop);
            Dtop.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "d " + LocalizationProvider.Get("Right")), () => true));
            Dtop.Validations.Add(new LengthGreaterOrEqualToZeroValidationRule());
            // The bound is half of _geometry.Thickness read at evaluation time; a 0.40 m wall
            // limits Dtop to below 0.20 m.
            Dtop.Validations.Add(new LengthIsBelowValueRule(() => _geometry.Thickness / 2, false, () => string.Format(LocalizationProvider.Get("ShouldBeLesserErrorMessage"), "d " + LocalizationProvider.Get("Right"), LocalizationProvider.Get("Thickness") + " / 2")));

            SlsSigmaLeft = new ValidatableProperty<Pressure>(() => Model.SlsSigmaLeft);
            SlsSigmaLeft.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "SlsSigmaLeft"), () => true));
            SlsSigmaLeft.Validations.Add(new PressureGreaterOrEqualToZeroValidationRule());
            // This is Dbottom's counterpart of the Dtop thickness bound; placed among the
            // SlsSigmaLeft lines, it still belongs to Dbottom and runs after Dbottom's two earlier
            // rules.
            Dbottom.Validations.Add(new LengthIsBelowValueRule(() => _geometry.Thickness / 2, false, () => string.Format(LocalizationProvider.Get("ShouldBeLesserErrorMessage"), "d " + LocalizationProvider.Get("Left"), LocalizationProvider.Get("Thickness") + " / 2")));
            SlsSigmaRight = new ValidatableProperty<Pressure>(() => Model.SlsSigmaRight);
            SlsSigmaRight.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "SlsSigmaRight"), () => true));
            SlsSigmaRight.Validations.Add(new PressureGreaterOrEqualToZeroValidationRule());

            // Right feeds the top diameter and Left the bottom one, matching the Right and Left
            // labels used for Dtop and Dbottom above.
            PhiEqTop = new ValidatableProperty<Length>(() => Model.CrackOpeningInputParameters.EquivalentDiametersSet.Right);
            // Diameters are required and must be strictly positive only in the Permanent SLS
            // situation; otherwise both rules are skipped and any value passes.
            PhiEqTop.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Φ eq"), () => Model.SlsSituation == EnumSlsSituation.Permanent));
            PhiEqTop.Validations.Add(new LengthGreaterThanZeroValidationRule(null, () => Model.SlsSituation == EnumSlsSituation.Permanent));

            PhiEqBottom = new ValidatableProperty<Length>(() => Model.CrackOpeningInputParameters.EquivalentDiametersSet.Left);
            PhiEqBottom.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Φ eq"), () => Model.SlsSituation == EnumSlsSituation.Permanent));
            PhiEqBottom.Validations.Add(new LengthGreaterThanZeroValidationRule(null, () => Model.SlsSituation == EnumSlsSituation.Permanent));

            // Only the mandatory rule is attached to either steel area; no sign or size rule
            // applies to them.
            AsLeft = new ValidatableProperty<Area>(() => Model.PracticalSteelSectionsSet.AsLeft.Section);
            // The label joins localized Bottom and Needed for AsLeft, and Top for AsRight, the
            // same left-to-bottom pairing used for the diameters.
            AsLeft.Validations.Add(new AreaMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "A s " + LocalizationProvider.Get("Bottom") + LocalizationProvider.Get("Needed")), () => true));

            AsRight = new ValidatableProperty<Area>(() => Model.PracticalSteelSectionsSet.AsRight.Section);
            AsRight.Validations.Add(new AreaMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "A s " + LocalizationProvider.Get("Top") + LocalizationProvider.Get("Needed")), () => true));
        }
    }
}
