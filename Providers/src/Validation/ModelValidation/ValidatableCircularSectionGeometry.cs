/*
 * Validates the diameter of a circular section. The diameter is checked only when the section type
 * is circular and the project type is DetailedDesign. It must then be present, greater than zero
 * and below 50 m. The limit message shows 50 m formatted in the project's unit system, followed by
 * that system's length unit.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Options;
using UnitsNet;
using Providers.DataFormater;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;

namespace Providers.Validation.ModelValidation
{
    public class ValidatableCircularSectionGeometry : ValidatableModel<ICircularSectionGeometry>,
        IValidatableCircularSectionGeometry
    {
        /// <summary>
        /// These references are kept because the diameter's condition and message delegates read
        /// them after construction.
        /// </summary>
        private IProjectInfos _projectInfos;
        private ICalculationParameters _calculationParameters;

        public ValidatableCircularSectionGeometry(ICalculationParameters calculationParameters,
            ICircularSectionGeometry model, IProjectInfos projectInfos, System.Func<bool> isToCheck = null) :
            base(model, isToCheck)
        {
            _projectInfos = projectInfos;
            _calculationParameters = calculationParameters;
            // The getter and the condition are both delegates, so later changes to the model or
            // the parameters show up at the next check.
            Diameter = new ValidatableProperty<Length>(() => Model.Diameter,
                () => _calculationParameters.SectionType == ScageBusinessLibrary.CalcParameters.WallSectionType.Circular && calculationParameters.ProjectType == ScageBusinessLibrary.CalcParameters.ProjectType.DetailedDesign);
            Diameter.Validations.Add(new LengthMandatoryRule(
                () => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"),
                    LocalizationProvider.Get("Diameter")), () => true));
            Diameter.Validations.Add(new LengthGreaterThanZeroValidationRule());
            // The message formats the same 50 m limit through DataFormater and reads the unit
            // system from the project infos at the moment the message is built.
            Diameter.Validations.Add(new LengthIsBelowValueRule(() => Length.FromMeters(50.0), true,
                () => string.Format(
                    LocalizationProvider.Get("ShouldBeLesserErrorMessage"),
                    LocalizationProvider.Get("Diameter"),
                    DataFormater.DataFormater.Formater(Length.FromMeters(50.0), EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem) + " " +
                    MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem))));
        }

        public IValidatableProperty<Length> Diameter { get; }

    }
}
