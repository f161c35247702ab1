/*
 * Validates a circular cage longitudinal bar: its top and bottom levels and, through child
 * wrappers, each of its positioned bar items. The level rules receive the caller's areLimitsNeeded
 * delegate as their condition. Ztop is compared with Zbottom in both directions, and Zbottom is
 * also compared with Ztop minus the parent cage's maximum longitudinal bar length. The unit
 * system, calculation parameters and wall-distance delegate passed in are forwarded to every bar
 * item wrapper.
 */
using System;
using System.Collections.Generic;
using ScageBusinessLibrary;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.CircularCage;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.SharedCage;
using Providers.DataFormater;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation.CircularCage
{
    public class ValidatableCircularLongitudinalBar : ValidatableModel<ICircularLongitudinalBar>,
        IValidatableCircularLongitudinalBar
    {
        /// <summary>
        /// Kept for the bar-length rule's error message, which formats a length in this unit
        /// system.
        /// </summary>
        private readonly IProjectInfos _projectInfos;
        public IValidatableProperty<Length> Ztop { get; }

        public IValidatableProperty<Length> Zbottom { get; }

        public List<IValidatablePositionedBarType> BarItems { get; private set; }

        public ValidatableCircularLongitudinalBar(ICircularLongitudinalBar model, IProjectInfos infos, ICalculationParameters calcParam,
            Func<Length> getMinimalDistanceWithWall, Func<bool> areLimitsNeeded) : base(model)
        {
            _projectInfos = infos;
            Ztop = new ValidatableProperty<Length>(() => Model.Ztop);
            Ztop.Validations.Add(new LengthMandatoryRule(() =>
                string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Ztop"), areLimitsNeeded));
            // The delegate reads the Zbottom property when the rule runs. At this point in the
            // constructor Zbottom is still unassigned, so the rule relies on being evaluated only
            // after construction has finished.
            Ztop.Validations.Add(new IsAboveRule(() => Zbottom, false, () =>
                    string.Format(LocalizationProvider.Get("ShouldBeAboveErrorMessage"), "z" + LocalizationProvider.Get("Top"),
                    "z"+LocalizationProvider.Get("Bottom")), areLimitsNeeded));

            Zbottom = new ValidatableProperty<Length>(() => Model.Zbottom);
            Zbottom.Validations.Add(new LengthMandatoryRule(() =>
                string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "Zbottom"), areLimitsNeeded));
            Zbottom.Validations.Add(new IsBelowRule(() => Ztop, false, () => 
                string.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"), "z" + LocalizationProvider.Get("Bottom"), "z"+LocalizationProvider.Get("Top")),areLimitsNeeded));
            // Limits how far the bar may extend below Ztop: with Ztop = 12 m and
            // MaxLongitudinalBarLength = 6 m, Zbottom is compared with 6 m. The value is read
            // through Model.ParentCircularCage, so the parent cage and its properties must be set
            // by the time the rule runs.
            Zbottom.Validations.Add(new LengthIsAboveValueRule(() => Model.Ztop -
                    Model.ParentCircularCage.CageProperties.MaxLongitudinalBarLength,true,
                    () => string.Format(LocalizationProvider.Get("ShouldBeAboveErrorMessage"), "z" + LocalizationProvider.Get("Bottom"),
                        (Model.Ztop -
                            Model.ParentCircularCage.CageProperties.MaxLongitudinalBarLength).Formater(
                            EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem) + " " + MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem))
                    , areLimitsNeeded));

            // The list is built once from the model's current bar items, so items added to the
            // model afterwards get no wrapper unless this object is rebuilt.
            BarItems = new List<IValidatablePositionedBarType>();
            foreach(var bar in Model.BarItems)
                BarItems.Add(new ValidatablePositionedBarType(bar, infos, calcParam, getMinimalDistanceWithWall));
        }
    }
}
