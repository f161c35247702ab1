/*
 * Checks the inputs of the circular preliminary design search. The steel position from the edge
 * must be positive and below half the smallest listed diameter. The SLS allowed stress must be
 * positive and is capped by the steel Fyk of the wall material. The ratio values are bounded
 * against each other and against fixed limits, and the number of ratio values is limited to 20.
 * The diameter list must not be empty; each diameter gets its own validator, built once in the
 * constructor.
 */
using Providers.DataFormater;
using ScageBusinessLibrary.PreliminaryDesign;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Wall;
using System;
using System.Collections.Generic;
using System.Linq;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularPreliminaryDesign
{
    /// <summary>
    /// Validates the search settings for circular preliminary design; several ratio checks only
    /// apply when the matching ratio type is Personalized.
    /// </summary>
    public class ValidatableCircularPreliminaryDesignResearchParameters : ValidatableModel<ICircularPreliminaryDesignResearchParameters>, IValidatableCircularPreliminaryDesignResearchParameters
    {
        private IProjectInfos _projectInfos;
        private IWallMaterial _wallMaterial;

        public IValidatableProperty<Length> SteelPositionFromEdge { get; set; }
        public IValidatableProperty<Pressure> SteelSlsAllowedStress { get; set; }
        public IValidatableProperty<double> LongitudinalRatioSteelMax { get; set; }
        public IValidatableProperty<double> LongitudinalRatioSteelMin { get; set; }
        public IValidatableProperty<double> TransversalRatioMin { get; set; }
        public IValidatableProperty<int> RatioSteelNumberOfValues { get; set; }

        public List<IValidatableDiameter> DiameterItems { get;            private            set; }

        public ValidatableCircularPreliminaryDesignResearchParameters(ICircularPreliminaryDesignResearchParameters model, IProjectInfos projectInfos, IWallMaterial wallMaterial) : base(model)
        {
            _projectInfos = projectInfos;
            _wallMaterial = wallMaterial;

            // Example: diameters of 400 mm and 600 mm give a bound of 200 mm, half the smallest
            // diameter, and the same value is formatted into the message.
            SteelPositionFromEdge = new ValidatableProperty<Length>(() => Model.SteelPositionFromEdge, null);
            SteelPositionFromEdge.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("SteelPositionCDG")), () => true));
            SteelPositionFromEdge.Validations.Add(new LengthGreaterThanZeroValidationRule());
            // The last lambda limits this rule to a non-empty diameter list, the only case in
            // which a minimum diameter exists; an empty list is reported by AdditionalValidation
            // instead.
            SteelPositionFromEdge.Validations.Add(new LengthIsBelowValueRule(() => Model.DiameterItems.Min(x => x.Value) / 2 ,
                                                                            false,
                                                                            () => string.Format(LocalizationProvider.Get("ShouldBeLesserErrorMessage"), LocalizationProvider.Get("SteelPositionCDG"), DataFormater.DataFormater.Formater<Length>(Model.DiameterItems.Min(x => x.Value) / 2, EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem) + " " + MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem)), () => Model.DiameterItems.Count > 0));

            SteelSlsAllowedStress = new ValidatableProperty<Pressure>(() => Model.SteelSlsAllowedStress, null);
            SteelSlsAllowedStress.Validations.Add(new PressureMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("SteelStressSls")), () => true));
            SteelSlsAllowedStress.Validations.Add(new PressureGreaterThanZeroValidationRule());
            // The bound is read from _wallMaterial.Steel.Fyk each time the rule runs, so it
            // follows the current material, and the message shows it in megapascal-based format
            // for the project's unit system.
            SteelSlsAllowedStress.Validations.Add(new PressureIsBelowValueRule(() => _wallMaterial.Steel.Fyk,
                                                                              true,
                                                                              () => string.Format(LocalizationProvider.Get("ShouldBeLessOrEqualsErrorMessage"), LocalizationProvider.Get("SteelStressSls"), DataFormater.DataFormater.Formater<Pressure>(_wallMaterial.Steel.Fyk, EnumDataFormat.MegaPascalPressure).Get(_projectInfos.UnitSystem) + " " + PressureDataFormater.GetUnit(_projectInfos.UnitSystem))));

            // The second argument makes this property apply only when the maximum longitudinal
            // ratio type is Personalized.
            LongitudinalRatioSteelMax = new ValidatableProperty<double>(() => Model.LongitudinalRatioSteelMax, () => Model.MaximumLongitudinalSteelRatioType == EnumSteelRatioType.Personalized);
            LongitudinalRatioSteelMax.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("MaxRatio")), () => true));
            // The upper limit on the maximum ratio is the fixed value 10, repeated as text in the
            // message.
            LongitudinalRatioSteelMax.Validations.Add(new DoubleIsBelowRule(()=>10.0, true, () => string.Format(LocalizationProvider.Get("ShouldBeLessOrEqualsErrorMessage"), LocalizationProvider.Get("MaxRatio"), "10")));
            // Max must be strictly above min, but only when min is also Personalized; otherwise there
            // is no user min to compare.
            LongitudinalRatioSteelMax.Validations.Add(new DoubleIsAboveRule(() => Model.LongitudinalRatioSteelMin, false, () => string.Format(LocalizationProvider.Get("ShouldBeGreaterThan"), LocalizationProvider.Get("MaxRatio"), LocalizationProvider.Get("MinRatio")), () => Model.MinimumLongitudinalSteelRatioType == EnumSteelRatioType.Personalized));
            
            LongitudinalRatioSteelMin = new ValidatableProperty<double>(() => Model.LongitudinalRatioSteelMin,()=>Model.MinimumLongitudinalSteelRatioType == EnumSteelRatioType.Personalized);
            LongitudinalRatioSteelMin.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("MinRatio")), () => true));
			LongitudinalRatioSteelMin.Validations.Add(new DoubleGreaterThanZeroValidationRule());
			// The reverse check, strictly below max, runs only when max is Personalized, so a fixed
			// max never constrains min here.
			LongitudinalRatioSteelMin.Validations.Add(new DoubleIsBelowRule(() => Model.LongitudinalRatioSteelMax, false, () => string.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"), LocalizationProvider.Get("MinRatio"), LocalizationProvider.Get("MaxRatio")),()=>Model.MaximumLongitudinalSteelRatioType == EnumSteelRatioType.Personalized));

            // The minimum transversal ratio applies only when its own ratio type is Personalized
            // and must be greater than zero.
            TransversalRatioMin = new ValidatableProperty<double>(() => Model.TransversalRatioMin, () => Model.MinimumTransversalSteelRatioType == EnumSteelRatioType.Personalized);
            TransversalRatioMin.Validations.Add(new DoubleGreaterThanZeroValidationRule());
            TransversalRatioMin.Validations.Add(new DoubleMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("MinRatio")), () => true));

            // A null condition is passed here, unlike the ratio properties, which each pass a
            // ratio-type condition.
            RatioSteelNumberOfValues = new ValidatableProperty<int>(() => Model.RatioSteelNumberOfValues, null);
            RatioSteelNumberOfValues.Validations.Add(new IntMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("NumberOfValues")), () => true));
            // The lower bound 1 and the upper bound 20 below are constants, and each is also
            // written literally into its message.
            RatioSteelNumberOfValues.Validations.Add(new IntIsAboveRule(() => 1, true, () => string.Format(LocalizationProvider.Get("ShouldBeGreaterThan"), LocalizationProvider.Get("NumberOfValues"), "1")));
            RatioSteelNumberOfValues.Validations.Add(new IntIsBelowRule(() => 20, true, () => string.Format(LocalizationProvider.Get("ShouldBeLessOrEqualsErrorMessage"), LocalizationProvider.Get("NumberOfValues"), "20")));

            // One diameter validator per model diameter, built only at construction.
            DiameterItems = new List<IValidatableDiameter>();
            foreach (IDiameter diameter in Model.DiameterItems)
            {
                DiameterItems.Add(new ValidatableDiameter(diameter));
            }
        }
        /// <summary>
        /// Reports an empty diameter list, which the steel position rule skips through its Count
        /// &gt; 0 condition.
        /// </summary>
        protected override List<string> AdditionalValidation()
        {
            List<string> result = base.AdditionalValidation();
            if (Model.DiameterItems.Count < 1)
            {
                result.Add(LocalizationProvider.Get("OnDiameterPreliminaryDesignErrorMessage"));
            }
            return result;
        }

    }
}
