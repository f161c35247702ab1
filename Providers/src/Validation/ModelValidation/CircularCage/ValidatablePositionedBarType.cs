/*
 * Validates one positioned bar item of a circular longitudinal bar: its edge distance and its
 * polar angle. The edge distance must be present and greater than zero. It must also lie below the
 * section radius from the calculation parameters and above the minimal wall distance returned by
 * the caller's delegate, which confines it to a band between those two values. The polar angle,
 * exposed as Alpha, only needs to be present. The longitudinal bar wrapper creates one instance
 * per bar item.
 */
using System;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Options;
using Providers.DataFormater;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularCage
{
    public class ValidatablePositionedBarType : ValidatableModel<IPositionedBarType>, IValidatablePositionedBarType
    {
        public IValidatableProperty<Length> EdgeDistance { get; }
        public IValidatableProperty<Angle> Alpha { get; }

        public ValidatablePositionedBarType(IPositionedBarType model, IProjectInfos infos, ICalculationParameters calcParam, Func<Length> getMinimalDistanceWithWall) : base(model)
        {
            EdgeDistance = new ValidatableProperty<Length>(() => Model.EdgeDistance);
            EdgeDistance.Validations.Add(new LengthMandatoryRule(() =>
                string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("d_edge")),()=>true));
            EdgeDistance.Validations.Add(new LengthGreaterThanZeroValidationRule(() =>
                string.Format(LocalizationProvider.Get("IsGreaterThanZeroErrorMessage"),
                    LocalizationProvider.Get("d_edge"))));
            // The upper bound is half the current diameter, so an 80 cm section gives 40 cm.
            EdgeDistance.Validations.Add(new LengthIsBelowValueRule(
                () => calcParam.CircularSectionGeometry.Diameter / 2,
                false, () =>
                {
                    // Repeats the radius computation for the message and shows it with centimetre
                    // formatting in the project's unit system.
                    var txt = new CentimeterLengthDataFormater()
                    {
                        Value = calcParam.CircularSectionGeometry.Diameter / 2
                    };
                    return string.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"),
                        LocalizationProvider.Get("d_edge"),
                        txt.Get(infos.UnitSystem) + " " +
                        CentimeterLengthDataFormater.GetUnit(infos.UnitSystem));
                }));
            // The lower bound comes from the caller's delegate on each check. With a 5 cm wall
            // distance and the 80 cm section above, a valid edge distance must fall between 5 cm
            // and 40 cm.
            EdgeDistance.Validations.Add(new LengthIsAboveValueRule(() => getMinimalDistanceWithWall.Invoke(), false,
                () =>
                {
                    var txt = new CentimeterLengthDataFormater()
                    {
                        Value = getMinimalDistanceWithWall.Invoke()
                    };
                    return string.Format(LocalizationProvider.Get("ShouldBeAboveErrorMessage"), LocalizationProvider.Get("d_edge"),
                        txt.Get(infos.UnitSystem) + " " +
                        CentimeterLengthDataFormater.GetUnit(infos.UnitSystem));
                }));
                

            // The validated value is the model's PolarAngle, published under the name Alpha.
            Alpha = new ValidatableProperty<Angle>(() => Model.PolarAngle);
            Alpha.Validations.Add(new AngleMandatoryRule(() =>
                string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "α"),()=>true));
        
        }
    }
}
