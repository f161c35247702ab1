/*
 * Wraps a cage-properties model in validatable properties, so that each dimension is checked by a
 * chain of rules with localized error messages. Every property is built from a lambda over Model,
 * so the rules read the current model values each time validation runs, not values captured at
 * construction. Thickness and Width are also bounded by the project's rectangular section
 * geometry. GroupsCount is derived from the parent cage's bar-group list rather than read from a
 * stored field.
 */
using System;
using System.Linq;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary;
using SydeNo.Localisation;
using ScageBusinessLibrary.Options;
using Providers.DataFormater;

namespace Providers.Validation.ModelValidation.Cage
{
    public class ValidatableCageProperties : ValidatableModel<ICageProperties>, IValidatableCageProperties
    {
        /// <summary>
        /// Supplies the unit system used to format limit values inside error messages.
        /// </summary>
        private readonly IProjectInfos _projectInfos;
        private IScageProject _project;

        #region properties

        public IValidatableProperty<Length> Thickness { get; }
        public IValidatableProperty<Length> Width { get; }
        public IValidatableProperty<Length> MaxElementLength { get; }
        public IValidatableProperty<Length> MaxLongitudinalBarLength { get; }
        public IValidatableProperty<int> GroupsCount { get; }
        public IValidatableProperty<Length> MinimalZoneDistance { get; }
        public IValidatableProperty<int> NumberOfBarEndsToBeChecked { get; }

        #endregion

        public ValidatableCageProperties(ICageProperties model
            , IScageProject project
            , IProjectInfos projectInfos)
            : base(model)
        {
            _projectInfos = projectInfos;
            _project = project;

            // Thickness must be present, strictly positive, and checked against the section
            // thickness.
            Thickness = new ValidatableProperty<Length>(() => Model.Thickness);
            Thickness.Validations.Add(new LengthMandatoryRule(() => String.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("Thickness"))
                , () => true));
            Thickness.Validations.Add(new LengthGreaterThanZeroValidationRule(() => String.Format(LocalizationProvider.Get("IsGreaterThanZeroErrorMessage"), LocalizationProvider.Get("Thickness"))));
            // The limit lambda re-reads the project geometry on every run, so a later change to
            // the section moves the bound without rebuilding this object. The message embeds that
            // limit, formatted by the meter-length formatter for the current unit system and
            // followed by a space and that system's unit label.
            Thickness.Validations.Add(new LengthIsBelowValueRule(() => project.CalculationParameters.RectangularSectionGeometry.Thickness
                , true
                , () => String.Format(LocalizationProvider.Get("ShouldBeLesserErrorMessage"), LocalizationProvider.Get("Thickness"), (project.CalculationParameters.RectangularSectionGeometry.Thickness.Formater(EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem) + " " + Providers.DataFormater.MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem)))));

            // MaxElementLength is also the height bound that ValidatableRectangularCageElement
            // applies to each element's Zbottom.
            MaxElementLength = new ValidatableProperty<Length>(() => Model.MaxElementLength);
            MaxElementLength.Validations.Add(new LengthMandatoryRule(() => String.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("MaxElementLength"))
               , () => true));
            MaxElementLength.Validations.Add(new LengthGreaterThanZeroValidationRule(() => String.Format(LocalizationProvider.Get("IsGreaterThanZeroErrorMessage"), LocalizationProvider.Get("MaxElementLength"))));

            MaxLongitudinalBarLength = new ValidatableProperty<Length>(() => Model.MaxLongitudinalBarLength);
            MaxLongitudinalBarLength.Validations.Add(new LengthMandatoryRule(() => String.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("MaxLongitudinalBarLength"))
               , () => true));
            MaxLongitudinalBarLength.Validations.Add(new LengthGreaterThanZeroValidationRule(() => String.Format(LocalizationProvider.Get("IsGreaterThanZeroErrorMessage"), LocalizationProvider.Get("MaxLongitudinalBarLength"))));

            // Width follows the same pattern as Thickness: mandatory, positive, and compared with
            // the section width, which is re-read at validation time.
            Width = new ValidatableProperty<Length>(() => Model.Width);
            Width.Validations.Add(new LengthMandatoryRule(() => String.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("Width"))
                               , () => true));
            Width.Validations.Add(new LengthGreaterThanZeroValidationRule(() => String.Format(LocalizationProvider.Get("IsGreaterThanZeroErrorMessage"), LocalizationProvider.Get("Width"))));
            Width.Validations.Add(new LengthIsBelowValueRule(() => project.CalculationParameters.RectangularSectionGeometry.Width
                , true
                , () => String.Format(LocalizationProvider.Get("ShouldBeLesserErrorMessage"), LocalizationProvider.Get("Width"), (project.CalculationParameters.RectangularSectionGeometry.Width.Formater(EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem) + " " + Providers.DataFormater.MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem)))));

            // The value is the number of the parent cage's BarGroupPositionItems at the moment
            // validation runs, so ParentCage must be set by then. A cage with zero groups fails
            // the greater-than-zero rule.
            GroupsCount = new ValidatableProperty<int>(() => Model.ParentCage.BarGroupPositionItems.Count);
            GroupsCount.Validations.Add(new IntGreaterToZeroValidationRule(() => String.Format(LocalizationProvider.Get("IsGreaterThanZeroErrorMessage"), LocalizationProvider.Get("GroupsCount"))));

            // Maps to the model's MinimalDistanceBetweenTransversalZoneLevels, and its messages
            // use the "MinimalDistanceBetweenZone" label.
            MinimalZoneDistance = new ValidatableProperty<Length>(() => Model.MinimalDistanceBetweenTransversalZoneLevels);
            MinimalZoneDistance.Validations.Add(new LengthMandatoryRule(() => String.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("MinimalDistanceBetweenZone"))
                , () => true));
            MinimalZoneDistance.Validations.Add(new LengthGreaterThanZeroValidationRule(() => String.Format(LocalizationProvider.Get("IsGreaterThanZeroErrorMessage"), LocalizationProvider.Get("MinimalDistanceBetweenZone"))));

            // No rule is added here, so this property exposes the value without producing errors
            // of its own.
            NumberOfBarEndsToBeChecked = new ValidatableProperty<int>(() => Model.NumberOfBarEndsToBeChecked);
        }
    }
}
