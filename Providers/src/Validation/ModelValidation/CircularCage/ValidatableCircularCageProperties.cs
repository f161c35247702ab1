/*
 * Wraps a circular cage's properties model so that three of its lengths can be validated: the
 * maximum longitudinal bar length, the minimal distance between transversal zone levels, and the
 * minimal distance to the wall. Each length is exposed as a validatable property whose getter
 * delegate reads the model, and its rules are added in the constructor. The wall distance is also
 * compared with half the section diameter, taken from the project's calculation parameters. Error
 * texts are built by delegates from localized format strings.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Options;
using Providers.DataFormater;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularCage
{
    public class ValidatableCircularCageProperties : ValidatableModel<ICircularCageProperties>,
        IValidatableCircularCageProperties
    {
        private readonly IProjectInfos _projectInfos;
        private IScageProject _project;
        public IValidatableProperty<Length> MaxLongitudinalBarLength { get; }

        public IValidatableProperty<Length> MinimalDistanceBetweenTransversalZoneLevels { get; }

        public IValidatableProperty<Length> MinimalDistanceWithWall { get; }

        public ValidatableCircularCageProperties(ICircularCageProperties model, IScageProject project, IProjectInfos projectInfos) :
            base(model)
        {
            _projectInfos = projectInfos;
            _project = project;
            // The getter is a delegate over Model, so each validation reads the model's value at
            // that moment rather than a value captured at construction.
            MaxLongitudinalBarLength = new ValidatableProperty<Length>(() => Model.MaxLongitudinalBarLength);
            // The final argument is a delegate that always returns true, whereas the zone and bar
            // wrappers pass their areLimitsNeeded delegate in the same position.
            MaxLongitudinalBarLength.Validations.Add(new LengthMandatoryRule(()=>
                string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("MaxLongitudinalBarLength")),()=>
                true));
            // The message is produced by a delegate, so the localized strings are looked up each
            // time it is invoked, not when the rule is added.
            MaxLongitudinalBarLength.Validations.Add(new LengthGreaterThanZeroValidationRule(()=>
                string.Format(LocalizationProvider.Get("IsGreaterThanZeroErrorMessage"),LocalizationProvider.Get("MaxLongitudinalBarLength"))));

            MinimalDistanceBetweenTransversalZoneLevels = new ValidatableProperty<Length>(() => Model.MinimalDistanceBetweenTransversalZoneLevels);
            // The field label uses the resource key MinimalDistanceBetweenZone, the same key the
            // transversal zone's spacing message uses.
            MinimalDistanceBetweenTransversalZoneLevels.Validations.Add(new LengthMandatoryRule(() =>
                string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("MinimalDistanceBetweenZone")),()=>true));
            MinimalDistanceBetweenTransversalZoneLevels.Validations.Add(new LengthGreaterThanZeroValidationRule(() =>
                string.Format(LocalizationProvider.Get("IsGreaterThanZeroErrorMessage"),
                    LocalizationProvider.Get("MinimalDistanceBetweenZone"))));

            MinimalDistanceWithWall = new ValidatableProperty<Length>(() => Model.MinimalDistanceWithWall);
            MinimalDistanceWithWall.Validations.Add(new LengthMandatoryRule(() =>
                string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("MinimalDistanceWithWall")),()=>true));
            MinimalDistanceWithWall.Validations.Add(new LengthGreaterThanZeroValidationRule(() =>
                string.Format(LocalizationProvider.Get("IsGreaterThanZeroErrorMessage"),
                    LocalizationProvider.Get("MinimalDistanceWithWall"))));
            // The bound is recomputed from the project's current CircularSectionGeometry on each
            // check: for a 100 cm diameter, the wall distance is compared with 50 cm, which is
            // half the diameter.
            MinimalDistanceWithWall.Validations.Add(
                new LengthIsBelowValueRule(() => project.CalculationParameters.CircularSectionGeometry.Diameter / 2,
                    false, () =>
                    {
                        // Formats the same half-diameter through the centimetre formatter, so the
                        // message shows the bound in the project's unit system followed by its
                        // unit label.
                        var txt = new CentimeterLengthDataFormater()
                        {
                            Value = project.CalculationParameters.CircularSectionGeometry.Diameter / 2
                        };
                        // A null lookup for Distance is replaced by an empty string before it is
                        // placed into the format.
                        return string.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"),
                            (LocalizationProvider.Get("Distance") ?? ""),
                            txt.Get(projectInfos.UnitSystem) + " " +
                            CentimeterLengthDataFormater.GetUnit(projectInfos.UnitSystem));
                    }));
        }
    }
}
