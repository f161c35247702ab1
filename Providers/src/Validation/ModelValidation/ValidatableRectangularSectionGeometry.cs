/*
 * Validates the width and thickness of a rectangular wall section: each must be present, strictly
 * positive and below 50 m. Both properties get a condition that is true only while the calculation
 * parameters' section type is Rectangular. That condition reads the section type each time it is
 * evaluated, so a later type change is seen without rebuilding this object. Project infos supply
 * the unit system used to format the 50 m limit in messages.
 */
using System;
using Providers.DataFormater;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Options;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation
{
    public class ValidatableRectangularSectionGeometry : ValidatableModel<IRectangularSectionGeometry>, IValidatableRectangularSectionGeometry
    {
        private IProjectInfos _projectInfos;
        private ICalculationParameters _calculationParameters;

        public IValidatableProperty<Length> Width { get; }
        public IValidatableProperty<Length> Thickness { get; }

        /// <summary>
        /// isToCheck defaults to null and is forwarded to the base; ValidatableScageProject does
        /// not pass it.
        /// </summary>
        public ValidatableRectangularSectionGeometry(ICalculationParameters calculationParameters, IRectangularSectionGeometry model, IProjectInfos projectInfos, Func<bool> isToCheck = null) : base(model, isToCheck)
        {
            _projectInfos = projectInfos;
            _calculationParameters = calculationParameters;

            Width = new ValidatableProperty<Length>(() => Model.Width, () => _calculationParameters.SectionType == WallSectionType.Rectangular);
            Width.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("Width")),() => true));
            Width.Validations.Add(new LengthGreaterThanZeroValidationRule());
            // The bound is a lambda returning 50 m; the message shows that bound through the
            // MeterLength formatter for the project's unit system, followed by that system's unit
            // label.
            Width.Validations.Add(new LengthIsBelowValueRule(() => Length.FromMeters(50),true,() => string.Format(LocalizationProvider.Get("ShouldBeLesserErrorMessage"), LocalizationProvider.Get("Width"), $"{DataFormater.DataFormater.Formater<Length>(Length.FromMeters(50), EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem, "")} {MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem)}")));

            // Thickness repeats Width's rule set exactly, including the 50 m bound, so a change to
            // one limit must be mirrored in the other.
            Thickness = new ValidatableProperty<Length>(() => Model.Thickness, () => _calculationParameters.SectionType == WallSectionType.Rectangular);
            Thickness.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("Thickness")), () => true));
            Thickness.Validations.Add(new LengthGreaterThanZeroValidationRule());
            Thickness.Validations.Add(new LengthIsBelowValueRule(() => Length.FromMeters(50), true, () => string.Format(LocalizationProvider.Get("ShouldBeLesserErrorMessage"), LocalizationProvider.Get("Thickness"), $"{DataFormater.DataFormater.Formater<Length>(Length.FromMeters(50), EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem, "")} {MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem)}")));
        }
    }
}
