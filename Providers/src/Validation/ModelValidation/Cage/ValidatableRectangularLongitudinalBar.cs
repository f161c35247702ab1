/*
 * Validates a rectangular longitudinal bar group: its lateral spacing XWidth must be present and
 * positive. AdditionalValidation also requires XWidth to be at least the middle bar spacing of the
 * parent transversal zone.
 */
using System;
using System.Collections.Generic;
using ScageBusinessLibrary;
using ScageBusinessLibrary.Module2;
using UnitsNet;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using SydeNo.Localisation;
using Providers.DataFormater;
using SydeNo.ModelUtils;

namespace Providers.Validation.ModelValidation.Cage
{
    public class ValidatableRectangularLongitudinalBar : ValidatableModel<IRectangularLongitudinalBar>, IValidatableRectangularLongitudinalBar
    {
        /// <summary>
        /// Gives the unit system used to format the spacing shown in the error message.
        /// </summary>
        private readonly IHasEnumSystem _hasEnumSystem;

        #region properties

        public IValidatableProperty<Length> XWidth { get; }

        #endregion

        public ValidatableRectangularLongitudinalBar(IRectangularLongitudinalBar model
            , IHasEnumSystem hasEnumSystem)
            : base(model)
        {
            XWidth = new ValidatableProperty<Length>(() => Model.XWidth);
            XWidth.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrerMessage"), LocalizationProvider.Get("LateralSpacing")), () => true));
            XWidth.Validations.Add(new LengthGreaterThanZeroValidationRule(() => String.Format(LocalizationProvider.Get("IsGreaterThanZeroErrorMessage"), LocalizationProvider.Get("LateralSpacing"))));

            _hasEnumSystem = hasEnumSystem;
        }

        protected override List<string> AdditionalValidation()
        {
            var respose = base.AdditionalValidation();

            // The outer test guards the read of the middle bar's spacing; with no middle bar,
            // nothing extra is reported. Example: a middle spacing of 150 mm with an XWidth of 120
            // mm adds an error that names "LB" plus the bar code, the 150 mm formatted in the
            // project unit system, and "z" plus the zone code.
            if (Model.ParentTransversalZone.XMiddle != null)
                if (Model.ParentTransversalZone.XMiddle.LongitudinalBarSpacing > Model.XWidth)
                {
                    respose.Add(String.Format(LocalizationProvider.Get("XOverallSpacingTooSmall")
                        , "LB" + Model.PositionCode
                        , Model.ParentTransversalZone.XMiddle.LongitudinalBarSpacing.Formater(EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "") + " " + MeterLengthDataFormater.GetUnit(_hasEnumSystem.UnitSystem)
                        , "z" + Model.ParentTransversalZone.PositionCode));
                }

            return respose;
        }
    }
}
