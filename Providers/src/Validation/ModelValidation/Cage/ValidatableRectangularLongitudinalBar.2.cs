/*
 * Validates a longitudinal bar set placed on one side of a rectangular cage between a bottom level
 * and a top level. The constructor sets the rules on the two levels: each level is required, the
 * top must sit above the bottom, and the bottom may not go below the top minus the cage's maximal
 * longitudinal bar length. AdditionalValidation runs the base checks and then compares each bar
 * item with the bars on the same side found at the top and bottom levels. It reports position
 * conflicts, overfull groups and bars whose group partner is missing. Messages are localised, and
 * lengths in them are formatted in meters in the project's unit system.
 */
using System.Collections.Generic;
using SydeNo.ModelUtils;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;
using Providers.DataFormater;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.Options;
using ScageBusinessLibrary.Shared;
using CommonServiceLocator;
using SydeNo.Localisation;

namespace Providers.Validation.ModelValidation.Cage
{
    /// <summary>
    /// model validation for RectangularLongitudinalBar 
    /// Adaptation for a rectangular and horizontal layer
    /// </summary>
    public class ValidatableRectangularLongitudinalBar : ValidatableModel<IRectangularLongitudinalBar>, IValidatableRectangularLongitudinalBar
    {
        /// <summary>
        /// Supplies the unit system used to format the lengths quoted in error messages.
        /// </summary>
        private readonly IProjectInfos _projectInfos;
        /// <summary>
        /// Top level position property
        /// </summary>
        public IValidatableProperty<Length> Ztop { get; }

        /// <summary>
        /// Bottom level position property
        /// </summary>
        public IValidatableProperty<Length> Zbottom { get; }


        /// <summary>
        /// Validatable constructor
        /// </summary>
        /// <param name="model">>RectangularLongitudinalBar object to validate</param>
        /// <param name="infos">Project informations</param>
        public ValidatableRectangularLongitudinalBar(IRectangularLongitudinalBar model, IProjectInfos infos) : base(model)
        {
            _projectInfos = infos;
            // Ztop : length above Zbottom 
            Ztop = new ValidatableProperty<Length>(() => Model.Ztop);
            // The rule reads Zbottom through a lambda, so it works even though Zbottom is only
            // assigned further down; the message names zTop and zBottom.
            Ztop.Validations.Add(new IsAboveRule(() => Zbottom, false,
                () => string.Format(LocalizationProvider.Get("ShouldBeAboveErrorMessage"),
                "z" + LocalizationProvider.Get("Top"), "z" + LocalizationProvider.Get("Bottom"))));
            // The condition lambda returns true, so a top level is required for every bar.
            Ztop.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"),
                    "z" + LocalizationProvider.Get("Top")), () => true));


            // Zbottom : must be below Ztop and within the maximal longitudinal bar length
            Zbottom = new ValidatableProperty<Length>(() => Model.Zbottom);
            Zbottom.Validations.Add(new IsBelowRule(() => Ztop, false,
                () => string.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"),
                "z" + LocalizationProvider.Get("Bottom"), "z" + LocalizationProvider.Get("Top"))));
            Zbottom.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"),
                    "z" + LocalizationProvider.Get("Bottom")), () => true));
            // Caps the bar length, with the bound recomputed from the current Ztop on each read:
            // Ztop 12 m with a 10 m maximal length means Zbottom must be above 2 m, and the
            // message quotes that 2 m in meters with its unit.
            Zbottom.Validations.Add(new LengthIsAboveValueRule(() => Model.Ztop - Model.ParentRectangularCage.CageProperties.MaxLongitudinalBarLength, true,
                () => string.Format(LocalizationProvider.Get("ShouldBeAboveErrorMessage"), "z" + LocalizationProvider.Get("Bottom"),
                (Providers.DataFormater.DataFormater.Formater(Model.Ztop - Model.ParentRectangularCage.CageProperties.MaxLongitudinalBarLength, EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem) + " " +
                 MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem)))));
        }

        /// <summary>
        /// Additionnal validation
        /// </summary>
        /// <returns>Errors list</returns>
        protected override List<string> AdditionalValidation()
        {
            // Base errors come first; the bar position checks append to the same list.
            List<string> errors = base.AdditionalValidation();

            CheckBarsAtZ(errors);

            return errors;
        }

        /// <summary>
        /// Check if there's no bar overlapping and to much on the same group position
        /// </summary>
        /// <param name="errors">list of errors</param>
        private void CheckBarsAtZ(List<string> errors)
        {
            // Options are resolved from the service locator on every call; only
            // NumberOfBarsPerGroup is read from them here.
            var calculationOptions = ServiceLocator.Current.GetInstance<IOptionFile>();
            // Bar sets found at each level are narrowed to this model's side; the conflict test
            // below skips the model's own set by reference.
            var topBarsAtZ = Model.ParentRectangularCage.GetLongitudinalBarAt(Model.Ztop);
            topBarsAtZ.RemoveAll(n => Model.Side != n.Side);
            var bottomBarsAtZ = Model.ParentRectangularCage.GetLongitudinalBarAt(Model.Zbottom);
            bottomBarsAtZ.RemoveAll(n => Model.Side != n.Side);

            // Each bar item of the model is checked on its own, first at the top level and then at
            // the bottom level.
            foreach (var bar in Model.BarItems)
            {
                // True only when the cage checks a single bar end; it is reset for each bar and
                // lets one missing partner pass, as traced below.
                var firstCheckOfBarEnds = Model.ParentRectangularCage.CageProperties.NumberOfBarEndsToBeChecked == 1;
                var barGroup = new List<IBar>();

                //Check top
                foreach (var topBarAtZ in topBarsAtZ)
                    foreach (var topBar in topBarAtZ.BarItems)
                    {
                        // A different bar from another set at the same group position and the same
                        // in-group position is a conflict, reported with that bar's position code
                        // and the Ztop level.
                        if (topBarAtZ != Model && bar != topBar && bar.BarGroupPosition == topBar.BarGroupPosition && bar.PositionInGroup == topBar.PositionInGroup)
                            errors.Add(string.Format(LocalizationProvider.Get("LongitudinalBarConflict"),
                            topBarAtZ.GetBarPositionCode(topBar), Providers.DataFormater.DataFormater.Formater(Model.Ztop, EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem) + " " +
                 MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem)));
                        // The group collects every bar at this group position, including this bar
                        // and the model's other bars, so the count covers the whole group at this
                        // level.
                        if (bar.BarGroupPosition == topBar.BarGroupPosition)
                            barGroup.Add(topBar);
                    }
                // With NumberOfBarsPerGroup 2 and three bars in the group, an error is added
                // naming the side, the group as a 1-based index, and Ztop.
                if (barGroup.Count > calculationOptions.NumberOfBarsPerGroup)
                    errors.Add(string.Format(LocalizationProvider.Get("TooMuchBarsAtPosition"), LocalizationProvider.Get(Model.Side.ToString()),
                        Model.ParentRectangularCage.IndexOfGroupPosition(bar.BarGroupPosition) + 1,Providers.DataFormater.DataFormater.Formater(Model.Ztop, EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem) + " " +
                 MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem)));
                // On the right side a lower bar needs its upper partner in the group, and
                // on the left side an upper bar needs its lower partner. A bar with no
                // partner at this end counts as a missing bar end.
                if ((Model.Side == EnumSide.Right && ((bar.PositionInGroup == EnumInGroupPosition.LowerRight && !barGroup.Exists(x => x.PositionInGroup == EnumInGroupPosition.UpperRight)) ||
                    (bar.PositionInGroup == EnumInGroupPosition.LowerLeft && !barGroup.Exists(x => x.PositionInGroup == EnumInGroupPosition.UpperLeft)))) ||
                    (Model.Side == EnumSide.Left && ((bar.PositionInGroup == EnumInGroupPosition.UpperRight && !barGroup.Exists(x => x.PositionInGroup == EnumInGroupPosition.LowerRight)) ||
                    (bar.PositionInGroup == EnumInGroupPosition.UpperLeft && !barGroup.Exists(x => x.PositionInGroup == EnumInGroupPosition.LowerLeft)))))
                {
                    // When a single end is checked, a missing partner at the top clears the flag
                    // without adding an error; with any other setting the flag starts false, so
                    // the error is reported at once.
                    if (firstCheckOfBarEnds)
                        firstCheckOfBarEnds = false;
                    else
                        errors.Add(string.Format(LocalizationProvider.Get("BarPositionInError"), LocalizationProvider.Get(Model.Side.ToString()),
                        Model.ParentRectangularCage.IndexOfGroupPosition(bar.BarGroupPosition) + 1,Providers.DataFormater.DataFormater.Formater(Model.Ztop, EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem) + " " +
                 MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem)));
                }

                //Check bottom
                barGroup = new List<IBar>();

                // The bottom pass repeats the top pass with Zbottom, the bottom bar sets and a
                // fresh group.
                foreach (var bottomBarAtZ in bottomBarsAtZ)
                    foreach (var bottomBar in bottomBarAtZ.BarItems)
                    {
                        if (bottomBarAtZ != Model && bar != bottomBar && bar.BarGroupPosition == bottomBar.BarGroupPosition && bar.PositionInGroup == bottomBar.PositionInGroup)
                            errors.Add(string.Format(LocalizationProvider.Get("LongitudinalBarConflict"),
                            bottomBarAtZ.GetBarPositionCode(bottomBar), Providers.DataFormater.DataFormater.Formater(Model.Zbottom, EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem) + " " +
                 MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem)));
                        if (bar.BarGroupPosition == bottomBar.BarGroupPosition)
                            barGroup.Add(bottomBar);
                    }
                if (barGroup.Count > calculationOptions.NumberOfBarsPerGroup)
                    errors.Add(string.Format(LocalizationProvider.Get("TooMuchBarsAtPosition"), LocalizationProvider.Get(Model.Side.ToString()),
                        Model.ParentRectangularCage.IndexOfGroupPosition(bar.BarGroupPosition) + 1,Providers.DataFormater.DataFormater.Formater(Model.Zbottom, EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem) + " " +
                 MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem)));
                if ((Model.Side == EnumSide.Right && ((bar.PositionInGroup == EnumInGroupPosition.LowerRight && !barGroup.Exists(x => x.PositionInGroup == EnumInGroupPosition.UpperRight)) ||
                    (bar.PositionInGroup == EnumInGroupPosition.LowerLeft && !barGroup.Exists(x => x.PositionInGroup == EnumInGroupPosition.UpperLeft)))) ||
                    (Model.Side == EnumSide.Left && ((bar.PositionInGroup == EnumInGroupPosition.UpperRight && !barGroup.Exists(x => x.PositionInGroup == EnumInGroupPosition.LowerRight)) ||
                    (bar.PositionInGroup == EnumInGroupPosition.UpperLeft && !barGroup.Exists(x => x.PositionInGroup == EnumInGroupPosition.LowerLeft)))))
                {
                    // With one end checked, a partner missing only at the top or only at the
                    // bottom gives no error, and a partner missing at both ends gives one error
                    // quoting Zbottom; with any other setting each missing end gives its own
                    // error.
                    if (!firstCheckOfBarEnds)
                        errors.Add(string.Format(LocalizationProvider.Get("BarPositionInError"), LocalizationProvider.Get(Model.Side.ToString()),
                        Model.ParentRectangularCage.IndexOfGroupPosition(bar.BarGroupPosition) + 1,Providers.DataFormater.DataFormater.Formater(Model.Zbottom, EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem) + " " +
                 MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem)));
                }
                barGroup.Clear();
            }
        }
    }
}
