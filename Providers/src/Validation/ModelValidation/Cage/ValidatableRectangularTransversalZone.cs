/*
 * Validates a rectangular transversal zone: its top and bottom levels plus several rules that
 * depend on the parent cage. The constructor wraps each transversal bar, and the middle bar when
 * one exists, in a child validator. AdditionalValidation checks the number of bars, zones that
 * share a level, cross-tie length against the mandrel, and the free width left between the exposed
 * and non-exposed bar groups. The last two checks run only when a section geometry was supplied.
 * Because the cage-level checks read the whole parent cage, several zones can produce the same
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ScageBusinessLibrary.Module2;
using UnitsNet;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using SydeNo.Localisation;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Shared;
using SydeNo.ModelUtils;
using ScageBusinessLibrary;
using Providers.DataFormater;

namespace Providers.Validation.ModelValidation.Cage
{
    public class ValidatableRectangularTransversalZone : ValidatableModel<IRectangularTransversalZone>, IValidatableRectangularTransversalZone
    {
        private readonly IHasEnumSystem _hasEnumSystem;
        /// <summary>
        /// May be null; the geometry-dependent checks in AdditionalValidation are then skipped.
        /// </summary>
        private readonly IRectangularSectionGeometry _geometry;

        public IValidatableProperty<Length> Ztop { get; }
        public IValidatableProperty<Length> Zbottom { get; }
        public List<IValidatableRectangularTransversalBar> TransversalBars { get; private set; }

        public ValidatableRectangularTransversalZone(IRectangularTransversalZone model
            , IHasEnumSystem hasEnumSystem
            , IRectangularSectionGeometry geometry)
            : base(model)
        {
            Ztop = new ValidatableProperty<Length>(() => Model.Ztop);
            // Zbottom is read lazily, so referring to it before its assignment works at validation
            // time.
            Ztop.Validations.Add(new IsAboveRule(() => Zbottom, false, () => String.Format(LocalizationProvider.Get("ShouldBeAboveErrorMessage"), "z" + LocalizationProvider.Get("Top"), "z" + LocalizationProvider.Get("Bottom"))));
            Ztop.Validations.Add(new LengthMandatoryRule(() => String.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "z" + LocalizationProvider.Get("Top")), () => true));

            Zbottom = new ValidatableProperty<Length>(() => Model.Zbottom);
            Zbottom.Validations.Add(new IsBelowRule(() => Ztop, false, () => String.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"), "z" + LocalizationProvider.Get("Bottom"), "z" + LocalizationProvider.Get("Top"))));
            Zbottom.Validations.Add(new LengthMandatoryRule(() => String.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "z" + LocalizationProvider.Get("Bottom")), () => true));

            _hasEnumSystem = hasEnumSystem;
            _geometry = geometry;
            TransversalBars = new List<IValidatableRectangularTransversalBar>();
            foreach (var bar in Model.GetTransversalBarItems())
                TransversalBars.Add(new ValidatableRectangularTransversalBar(bar, hasEnumSystem));

            // The middle bar is validated alongside the regular bars, so its errors land in the
            // same child list.
            if (model.XMiddle != null)
                TransversalBars.Add(new ValidatableRectangularTransversalBar(model.XMiddle, hasEnumSystem));
        }

        protected override List<string> AdditionalValidation()
        {
            var response = base.AdditionalValidation();

            // A zone with fewer transversal bars than NumberOfBarEndsToBeChecked fails, and the
            // message shows the required count. For example, 2 bars against a setting of 3 gives
            // an error.
            if (Model.GetTransversalBarItems().Count < Model.ParentRectangularCage.CageProperties.NumberOfBarEndsToBeChecked)
                response.Add(string.Format(LocalizationProvider.Get("NumberOfTransversalBarTooLow"),
                    Model.ParentRectangularCage.CageProperties.NumberOfBarEndsToBeChecked));
            #region Check ZTOP DISTANCE

            // Each other zone in the cage whose Ztop equals this zone's Ztop yields an error
            // naming both zones and the shared level. The zone itself also matches the filter and
            // is skipped by the reference comparison.
            foreach (var z in Model.ParentRectangularCage.GetTransversalZoneItems().Where(n => n.Ztop == Model.Ztop))
            {
                if (z != Model)
                {
                    response.Add(String.Format(LocalizationProvider.Get("TwoZoneHaveTheSameZtopValue")
                        , "z" + Model.PositionCode
                        , "z" + z.PositionCode
                        , Model.Ztop.Formater(EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "") + " " + Providers.DataFormater.MeterLengthDataFormater.GetUnit(_hasEnumSystem.UnitSystem)));
                }
            }
            // Also flags zones whose top sits on this zone's bottom, unless their bottom is at
            // that level too. Example: if this zone's Zbottom is 2 m, a zone spanning 1 m to 2 m
            // is reported, while a zone with both levels at 2 m is removed by Except. The message
            // shows Zbottom as the shared level.
            foreach (var z in Model.ParentRectangularCage.GetTransversalZoneItems().Where(n => n.Ztop == Model.Zbottom)
                .Except(Model.ParentRectangularCage.GetTransversalZoneItems().Where(n => n.Zbottom == Model.Zbottom)))
            {
                if (z != Model)
                {
                    response.Add(String.Format(LocalizationProvider.Get("TwoZoneHaveTheSameZtopValue")
                        , "z" + Model.PositionCode
                        , "z" + z.PositionCode
                        , Model.Zbottom.Formater(EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "") + " " + Providers.DataFormater.MeterLengthDataFormater.GetUnit(_hasEnumSystem.UnitSystem)));
                }
            }
            #endregion

            if (_geometry != null)
            {
                #region Check CROSSTIE LENGTH
                // Checks every cross tie of the parent cage, not only those near this zone. Ties
                // lacking a folding, a mandrel or a position are skipped, because the computation
                // reads all three.
                if (Model.ParentRectangularCage.CrossTies != null)
                {
                    foreach (var crosstie in Model.ParentRectangularCage.CrossTies)
                    {
                        if (crosstie.Folding != null && crosstie.Folding.Mandrel != null && crosstie.Position != null)
                        {
                            // The required height is the bottom max group overall height minus the
                            // axis offset taken from the geometry. When it exceeds the mandrel,
                            // both values are reported in the project unit system.
                            var overalHeightMA = crosstie.Position.GetBotMaxGroupOverallHeight() - crosstie.Position.GetMerginAxisOffSet(_geometry);

                            if (overalHeightMA > crosstie.Folding.Mandrel)
                            {
                                response.Add(String.Format(LocalizationProvider.Get("NonCompliantCrossTieLength")
                                    , crosstie.PositionCode
                                    , overalHeightMA.Formater(EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "") + " " + Providers.DataFormater.MeterLengthDataFormater.GetUnit(_hasEnumSystem.UnitSystem)
                                    , crosstie.Folding.Mandrel.Formater(EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "") + " " + Providers.DataFormater.MeterLengthDataFormater.GetUnit(_hasEnumSystem.UnitSystem)));
                            }
                        }
                    }
                }
                #endregion
                #region Check TRANSVERSAL DISTANCE
                // Runs LongitudinalBarsGroupCountPerSide minus one times; with one group per side
                // or fewer, the body never runs and no distance is checked.
                for (int i = 0; i < Model.ParentRectangularCage.CageProperties.LongitudinalBarsGroupCountPerSide - 1; i++)
                {
                    var tempGroupSetExp = Model.ParentRectangularCage.BarGroupPositionItems.Where(n => n.Side == EnumSide.Exposed);
                    var tempGroupSetNonExp = Model.ParentRectangularCage.BarGroupPositionItems.Where(n => n.Side == EnumSide.NonExposed);
                    if (tempGroupSetExp != null && tempGroupSetNonExp != null)
                    {
                        // Both maxima start at zero, so an empty group set contributes no width.
                        var maxExpOverallSpacing = new Length(0, LengthUnit.Millimeter);
                        var maxNonExpOverallSpacing = new Length(0, LengthUnit.Millimeter);
                        foreach (var groupExp in tempGroupSetExp)
                        {
                            if (maxExpOverallSpacing < groupExp.GetXOverallSpacing())
                                maxExpOverallSpacing = groupExp.GetXOverallSpacing();
                        }
                        foreach (var groupNonExp in tempGroupSetNonExp)
                        {
                            if (maxNonExpOverallSpacing < groupNonExp.GetXOverallSpacing())
                                maxNonExpOverallSpacing = groupNonExp.GetXOverallSpacing();
                        }
                        // The free width is the section width minus the widest exposed and the
                        // widest non-exposed group spacings, and it must reach 50 mm. Example: a
                        // 400 mm width with maxima of 200 mm and 160 mm leaves 40 mm, which is
                        // reported next to the 50 mm minimum.
                        var calculatedSpacingMin = _geometry.Width - maxExpOverallSpacing - maxNonExpOverallSpacing;
                        if (calculatedSpacingMin < new Length(50, LengthUnit.Millimeter))
                        {
                            response.Add(String.Format(LocalizationProvider.Get("NonCompliantTransversalDistance")
                             , calculatedSpacingMin.Formater(EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "") + " " + Providers.DataFormater.MeterLengthDataFormater.GetUnit(_hasEnumSystem.UnitSystem)
                             , new Length(50, LengthUnit.Millimeter).Formater(EnumDataFormat.MeterLength).Get(_hasEnumSystem.UnitSystem, "") + " " + Providers.DataFormater.MeterLengthDataFormater.GetUnit(_hasEnumSystem.UnitSystem)));
                        }
                    }
                }
                #endregion
            }


            return response;
        }
    }
}
