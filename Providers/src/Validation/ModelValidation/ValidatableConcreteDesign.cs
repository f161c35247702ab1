/*
 * Wraps a concrete design parameter set so that each value can be checked before use. The
 * constructor builds one validatable property per parameter, and each property reads its value
 * from the model through a lambda. Each property then gets an ordered list of rules, usually a
 * mandatory check followed by range checks. Values, bounds, conditions and messages are all
 * lambdas, so they are evaluated when validation runs, not when the object is built. K1, K2 and Kf
 * also take a condition on the wall material's standard annex, and the mean stress limit's bounds
 * are derived from the maximum stress limit.
 */
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;
using static ScageBusinessLibrary.Wall.IConcreteDesignParameters;

// ReSharper disable PossibleInvalidOperationException

namespace Providers.Validation.ModelValidation;

/// <summary>
/// Pairs the base model wrapper with the concrete design contract; the base class supplies the
/// Model property that every getter lambda here reads.
/// </summary>
public class ValidatableConcreteDesign : ValidatableModel<IConcreteDesignParameters>, IValidatableConcreteDesign
{
    /// <summary>
    /// Kept only so the K1, K2 and Kf condition lambdas can read StandardAnnex each time they are
    /// evaluated; a later change to the material's annex is therefore seen.
    /// </summary>
    private readonly IWallMaterial _wallMaterial;

    #region Properties
    /// <summary>
    /// Each property below wraps one model value together with its rules; the property names differ
    /// from some model member names, for example Smoylim reads SlsSigmaMeanAllowed.
    /// </summary>
    public IValidatableProperty<Pressure> Cmax { get; }
    public IValidatableProperty<double> K1 { get; }
    public IValidatableProperty<double> K2 { get; }
    public IValidatableProperty<double> K3 { get; }
    public IValidatableProperty<double> Kf { get; }
    public IValidatableProperty<double> AlphaCc { get; }
    public IValidatableProperty<double> AlphaCt { get; }
    public IValidatableProperty<double> CotgTheta { get; }
    public IValidatableProperty<Pressure> Smoylim { get; }
    public IValidatableProperty<Pressure> Smaxlim { get; }
    public IValidatableProperty<Pressure> EluFcd { get; }
    public IValidatableProperty<Pressure> EluFctd { get; }
    public IValidatableProperty<Pressure> ElaFcd { get; }
    public IValidatableProperty<Pressure> ElaFctd { get; }
    public IValidatableProperty<Pressure> Fck { get; }
    public IValidatableProperty<Pressure> Fctm { get; }
    public IValidatableProperty<Pressure> Fctk005 { get; }
    public IValidatableProperty<Pressure> Fckstar { get; }

    #endregion

    #region Constructors

    /// <summary>
    /// Every rule is added in a fixed order per property, with the mandatory rule first and range
    /// or sign checks after it.
    /// </summary>
    public ValidatableConcreteDesign(IConcreteDesignParameters model, IWallMaterial wallMaterial) : base(model)
    {
        _wallMaterial = wallMaterial;

        // Cmax
        Cmax = new ValidatableProperty<Pressure>(() => Model.Cmax);
        // The message is a lambda, so the localized text is fetched and formatted with the label
        // only when the rule asks for it; the trailing () => true condition makes the check
        // unconditional.
        Cmax.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Cmax"), () => true));
        // Cmax must be strictly positive, while most pressures further down only need to be zero
        // or more.
        Cmax.Validations.Add(new PressureGreaterThanZeroValidationRule());

        // K1
        K1 = new ValidatableProperty<double>(() => Model.K1,
            () => _wallMaterial.StandardAnnex is StandardAnnexEnum.French);

        // The second constructor argument above ties K1 to the French annex, whereas K3 below is
        // built without any such condition.
        K1.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "k1"), () => true));
        // The bounds 1 and 2 are passed as lambdas returning constants, so they sit in the same
        // form as the computed bounds used for Smoylim.
        K1.Validations.Add(new DoubleIsAboveRule(() => 1, true, () => string.Format(LocalizationProvider.Get("ShouldBeGreaterThan"), "k1", "1")));
        K1.Validations.Add(new DoubleIsBelowRule(() => 2, true, () => string.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"), "k1", "2")));


        // K2
        K2 = new ValidatableProperty<double>(() => Model.K2,
            () => _wallMaterial.StandardAnnex is StandardAnnexEnum.French);

        // K2 carries the same French annex condition and the same 1 to 2 limits as K1, with only
        // the label changed.
        K2.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "k2"), () => true));
        K2.Validations.Add(new DoubleIsAboveRule(() => 1, true, () => string.Format(LocalizationProvider.Get("ShouldBeGreaterThan"), "k2", "1")));
        K2.Validations.Add(new DoubleIsBelowRule(() => 2, true, () => string.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"), "k2", "2")));

        // K3
        K3 = new ValidatableProperty<double>(() => Model.K3);

        // K3 keeps the 1 to 2 limits but has no annex condition, unlike K1, K2 and Kf.
        K3.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "k3"),() => true));
        K3.Validations.Add(new DoubleIsAboveRule(() => 1, true, () => string.Format(LocalizationProvider.Get("ShouldBeGreaterThan"), "k3", "1")));
        K3.Validations.Add(new DoubleIsBelowRule(() => 2, true, () => string.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"), "k3", "2")));

        // Kf
        Kf = new ValidatableProperty<double>(() => Model.Kf,
            () => _wallMaterial.StandardAnnex is StandardAnnexEnum.Belgian);

        // Kf is tied to the Belgian annex instead of the French one, and has the same 1 to 2
        // limits.
        Kf.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "kf"), () => true));
        Kf.Validations.Add(new DoubleIsAboveRule(() => 1, true, () => string.Format(LocalizationProvider.Get("ShouldBeGreaterThan"), "kf", "1")));
        Kf.Validations.Add(new DoubleIsBelowRule(() => 2, true, () => string.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"), "kf", "2")));

        // AlphaCc
        AlphaCc = new ValidatableProperty<double>(() => Model.AlphaCc);
        // Both alpha coefficients must be greater than zero and below 1, and they use the Greek
        // label in their messages.
        AlphaCc.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "α cc"), () => true));
        AlphaCc.Validations.Add(new DoubleGreaterThanZeroValidationRule());
        AlphaCc.Validations.Add(new DoubleIsBelowRule(() => 1, true, () => string.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"), "α cc", "1")));
        
        // AlphaCt
        AlphaCt = new ValidatableProperty<double>(() => Model.AlphaCt);
        AlphaCt.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "α ct"), () => true));
        AlphaCt.Validations.Add(new DoubleGreaterThanZeroValidationRule());
        AlphaCt.Validations.Add(new DoubleIsBelowRule(() => 1, true, () => string.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"), "α ct", "1")));

        // CotgTheta
        CotgTheta = new ValidatableProperty<double>(() => Model.CotgTheta);
        // Cot(θ) gets only a mandatory check and a non-negative check, so no upper limit is
        // applied here.
        CotgTheta.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Cot(θ)"), () => true));
        CotgTheta.Validations.Add(new DoubleGreaterOrEqualToZeroValidationRule());
            
        // Smoylim
        Smoylim = new ValidatableProperty<Pressure>(() => Model.SlsSigmaMeanAllowed!.Value);
        // The getter unwraps the nullable model value directly, and the mandatory rule is the
        // first rule in this property's list.
        Smoylim.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "σ c moy"), () => true));
        // The range runs from half the maximum allowed stress up to the maximum, both read at
        // validation time; with SlsSigmaMaxAllowed at 20 MPa the bounds are 10 MPa and 20 MPa. The
        // last lambda makes the rule depend on EnsureMeanStress.
        Smoylim.Validations.Add(new PressureIsBetweenRule(() => Model.SlsSigmaMaxAllowed!.Value / 2, () => Model.SlsSigmaMaxAllowed!.Value,
            true, false, () => string.Format(LocalizationProvider.Get("SlsMeanStressErrorMessage")),
            () => Model.EnsureMeanStress));
        // The sign check is added after the range rule, so it sits last in this property's list.
        Smoylim.Validations.Add(new PressureGreaterOrEqualToZeroValidationRule());

        // Smaxlim
        Smaxlim = new ValidatableProperty<Pressure>(() => Model.SlsSigmaMaxAllowed!.Value);
        // Smaxlim's value is also the source of both Smoylim bounds, so editing it can change
        // whether Smoylim passes.
        Smaxlim.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "σ c max"), () => true));

        Smaxlim.Validations.Add(new PressureGreaterOrEqualToZeroValidationRule());
            

        // Eluffcd
        EluFcd = new ValidatableProperty<Pressure>(() => Model.UlsFcd!.Value);
        // The ULS design strengths follow the same pattern as the rest: mandatory, then zero or
        // more.
        EluFcd.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Fcd"), () => true));
        EluFcd.Validations.Add(new PressureGreaterOrEqualToZeroValidationRule());

        // Eluffctd
        EluFctd = new ValidatableProperty<Pressure>(() => Model.UlsFctd!.Value);
        EluFctd.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Fctd"), () => true));
        EluFctd.Validations.Add(new PressureGreaterOrEqualToZeroValidationRule());

        // ElaFcd
        ElaFcd = new ValidatableProperty<Pressure>(() => Model.UlsAccFcd!.Value);
        // ElaFcd reads UlsAccFcd but shows the same "Fcd" label as EluFcd, so its messages read
        // the same.
        ElaFcd.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Fcd"), () => true));
        ElaFcd.Validations.Add(new PressureGreaterOrEqualToZeroValidationRule());

        // ElaFctd
        ElaFctd = new ValidatableProperty<Pressure>(() => Model.UlsAccFctd!.Value);
        ElaFctd.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Fctd"), () => true));
        ElaFctd.Validations.Add(new PressureGreaterOrEqualToZeroValidationRule());

        // Fck
        Fck = new ValidatableProperty<Pressure>(() => Model.Fck!.Value);
        // The characteristic and tensile strengths below each get only the mandatory and
        // non-negative pair.
        Fck.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Fck"), () => true));
        Fck.Validations.Add(new PressureGreaterOrEqualToZeroValidationRule());

        // Fctm
        Fctm = new ValidatableProperty<Pressure>(() => Model.Fctm!.Value);
        Fctm.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Fctm"), () => true));
        Fctm.Validations.Add(new PressureGreaterOrEqualToZeroValidationRule());

        // Fctk005
        Fctk005 = new ValidatableProperty<Pressure>(() => Model.Fctk005!.Value);
        Fctk005.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Fctk 0.05"), () => true));
        Fctk005.Validations.Add(new PressureGreaterOrEqualToZeroValidationRule());
            
        // Fckstar
        Fckstar = new ValidatableProperty<Pressure>(() => Model.FckStar!.Value);
        // Fckstar reads FckStar and uses the label F*ck in its message.
        Fckstar.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "F*ck"), () => true));
        Fckstar.Validations.Add(new PressureGreaterOrEqualToZeroValidationRule());
    }

    #endregion
}
