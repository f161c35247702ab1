/*
 * Validates the parameters of a circular preliminary design search: the steel position from the
 * edge, the allowed SLS steel stress, the minimum and maximum steel ratios, the number of ratio
 * values and the list of candidate diameters. Several limits are read from the model or the wall
 * material when a rule runs, not fixed at construction, so cross-field checks follow later edits.
 * The project infos supply the unit system for numbers inserted in messages. Each diameter gets
 * its own ValidatableDiameter wrapper, and an extra check requires at least one diameter.
 */
using Providers.DataFormater;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Wall;
using System.Collections.Generic;
using System.Linq;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularPreliminaryDesign
{
    public class ValidatableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters : ValidatableModel<IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters>, IValidatableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters
    {
        private IProjectInfos _projectInfos;
        /// <summary>
        /// Its Steel.Fyk is the upper bound for the SLS steel stress.
        /// </summary>
        private IWallMaterial _wallMaterial;

        public IValidatableProperty<Length> SteelPositionFromEdge { get; set; }
        public IValidatableProperty<Pressure> SteelSlsAllowedStress { get; set; }
        public List<IValidatableDiameter> DiameterItems { get; private set; }
        public IValidatableProperty<double> MaxRatio { get; set; }
        public IValidatableProperty<double> MinRatio { get; set; }
        public IValidatableProperty<int> RatioSteelNumberOfValues { get; set; }


        public ValidatableInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters(IInteractionDiagramGeneratorCircularPreliminaryDesignResearchParameters model,
            IProjectInfos projectInfos,
            IWallMaterial wallMaterial)
            : base(model)
        {

            _projectInfos = projectInfos;
            _wallMaterial = wallMaterial;

            SteelPositionFromEdge = new ValidatableProperty<Length>(() => { return Model.SteelPositionFromEdge; });
            SteelPositionFromEdge.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("SteelPositionCDG")), () => true));
            SteelPositionFromEdge.Validations.Add(new LengthGreaterThanZeroValidationRule());
            // The position must stay below half the smallest diameter in the list; with diameters
            // of 20 mm and 32 mm the bound is 10 mm. The last delegate reports whether the list
            // has any item, since Min on an empty sequence of Length throws.
            SteelPositionFromEdge.Validations.Add(new LengthIsBelowValueRule(() =>
                {
                    return Model.DiameterItems.Min(x => x.Value) / 2; 
                },
                false,
                () => string.Format(LocalizationProvider.Get("ShouldBeLesserErrorMessage"),
                    LocalizationProvider.Get("SteelPositionCDG"),
                    DataFormater.DataFormater.Formater<Length>(Model.DiameterItems.Min(x => x.Value) / 2, EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem) + " " + MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem)),
                    ()=> { return Model.DiameterItems.Count > 0; }));

            SteelSlsAllowedStress = new ValidatableProperty<Pressure>(() => { return Model.SteelSlsAllowedStress; });
            SteelSlsAllowedStress.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("SteelStressSls")), () => true));
            SteelSlsAllowedStress.Validations.Add(new PressureGreaterThanZeroValidationRule());
            // The bound is the steel's Fyk from the wall material, read when the rule runs. The
            // true flag goes with the less-or-equal message.
            SteelSlsAllowedStress.Validations.Add(new PressureIsBelowValueRule(() => _wallMaterial.Steel.Fyk, true, () => string.Format(LocalizationProvider.Get("ShouldBeLessOrEqualsErrorMessage"), LocalizationProvider.Get("SteelStressSls"), DataFormater.DataFormater.Formater<Pressure>(_wallMaterial.Steel.Fyk, EnumDataFormat.MegaPascalPressure).Get(_projectInfos.UnitSystem) + " " + PressureDataFormater.GetUnit(_projectInfos.UnitSystem))));

            // MaxRatio and MinRatio each get a second delegate that is true only when the matching
            // ratio type is Personalized.
            MaxRatio = new ValidatableProperty<double>(() => { return Model.MaxRatio; }, () => { return Model.MaximumLongitudinalSteelRatioType == EnumSteelRatioType.Personalized; });
            MaxRatio.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("MaxRatio")), () => true));
            MaxRatio.Validations.Add(new DoubleIsBelowRule(() => 10, true, () => string.Format(LocalizationProvider.Get("ShouldBeLessOrEqualsErrorMessage"), LocalizationProvider.Get("MaxRatio"), 10)));
            // The comparison with MinRatio carries its own delegate, true only when the minimum
            // ratio type is also Personalized. The MinRatio rule further down mirrors it using the
            // maximum type.
            MaxRatio.Validations.Add(new DoubleIsAboveRule(() => Model.MinRatio, false, () => string.Format(LocalizationProvider.Get("ShouldBeGreaterThan"), LocalizationProvider.Get("MaxRatio"), LocalizationProvider.Get("MinRatio")), () => { return Model.MinimumLongitudinalSteelRatioType == EnumSteelRatioType.Personalized; }));

            MinRatio = new ValidatableProperty<double>(() => { return Model.MinRatio; }, () => { return Model.MinimumLongitudinalSteelRatioType == EnumSteelRatioType.Personalized; });
            MinRatio.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("MinRatio")), () => true));
            MinRatio.Validations.Add(new DoubleGreaterThanZeroValidationRule());

            MinRatio.Validations.Add(new DoubleIsBelowRule(() => Model.MaxRatio, false, () => string.Format(LocalizationProvider.Get("ShouldBeLesserErrorMessage"), LocalizationProvider.Get("MinRatio"), LocalizationProvider.Get("MaxRatio")),
                () => { return Model.MaximumLongitudinalSteelRatioType == EnumSteelRatioType.Personalized; }));

            // The number of values is checked against the fixed bounds 1 and 20.
            RatioSteelNumberOfValues = new ValidatableProperty<int>(() => { return Model.RatioSteelNumberOfValues; });
            RatioSteelNumberOfValues.Validations.Add(new IntMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("NumberOfValues")), () => true));
            RatioSteelNumberOfValues.Validations.Add(new IntIsAboveRule(() => 1, true, () => string.Format(LocalizationProvider.Get("ShouldBeGreaterThan"), LocalizationProvider.Get("NumberOfValues"), 1)));
            RatioSteelNumberOfValues.Validations.Add(new IntIsBelowRule(() => 20, true, () => string.Format(LocalizationProvider.Get("ShouldBeLessOrEqualsErrorMessage"), LocalizationProvider.Get("NumberOfValues"), 20)));

            DiameterItems = new List<IValidatableDiameter>();
            // The diameter wrappers are built once from the constructor argument's list.
            // AdditionalValidation reads Model.DiameterItems again on each run.
            foreach (IDiameter item in model.DiameterItems)
            {
                DiameterItems.Add(new ValidatableDiameter(item));
            }
        }

        protected override List<string> AdditionalValidation()
        {
            var _additionalValidationResult = base.AdditionalValidation();
            // Adds to the base result. An empty list gives this message, and the half-diameter
            // rule on SteelPositionFromEdge then receives false from its last delegate.
            if (Model.DiameterItems.Count < 1)
            {
                _additionalValidationResult.Add(LocalizationProvider.Get("OnDiameterPreliminaryDesignErrorMessage"));
            }
            return _additionalValidationResult;
        }
    }
}
