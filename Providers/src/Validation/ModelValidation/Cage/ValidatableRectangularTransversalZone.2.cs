/*
 * Validates one transversal zone of a rectangular cage: its top level must lie within its parent
 * cage element and its spacing must be at least the cage's minimal distance between levels. The
 * constructor builds the property rules once and wraps each hoop, overlapping hoop, cross tie and
 * stirrup of the model in its own validator. AdditionalValidation then compares this zone with the
 * nearest zone at or above it across every cage element of the same cage. It reports an error when
 * the gap to that zone's last transversal level is below the cage's minimal distance.
 */
using Providers.DataFormater;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Module2;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Options;
using System;
using System.Collections.Generic;
using System.Linq;
using SydeNo.Localisation;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using UnitsNet;

namespace Providers.Validation.ModelValidation.Cage
{
    public class ValidatableRectangularTransversalZone : ValidatableModel<IRectangularTransversalZone>, IValidatableRectangularTransversalZone
    {
        private readonly IProjectInfos _projectInfos;
        private readonly IRectangularSectionGeometry _geometry;

        public IValidatableProperty<Length> Ztop { get; }
        public IValidatableProperty<Length> Spacing { get; }
        public List<IValidatableFoldableSteelBar<IHoopFolding>> OverlappingHoops { get; private set; }
        public List<IValidatableFoldableSteelBar<IHoopFolding>> Hoops { get; private set; }
        public List<IValidatableCrossTie> CrossTies { get; private set; }
        public List<IValidatableStirrup> Stirrups { get; private set; }

        /// <summary>
        /// Fields are assigned before the child loops because the hoop, cross tie and stirrup
        /// validators read them.
        /// </summary>
        public ValidatableRectangularTransversalZone(IRectangularTransversalZone model,IProjectInfos projectInfos, IRectangularSectionGeometry geometry) : base(model)
        {
            _projectInfos = projectInfos;
            _geometry = geometry;
            Ztop = new ValidatableProperty<Length>(() => Model.Ztop, null);
            // Together with the next two rules, this bounds the zone top by the parent element's
            // Ztop from above and its Zbottom from below, and the messages name those two element
            // limits.
            Ztop.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), "z" + LocalizationProvider.Get("Top")), () => true));
			Ztop.Validations.Add(new LengthIsBelowValueRule(() => Model.ParentCageElement.Ztop, true, () => string.Format(LocalizationProvider.Get("ShouldBeBelowErrorMessage"), "z" + LocalizationProvider.Get("Top"), LocalizationProvider.Get("ElementZtop"))));
			Ztop.Validations.Add(new LengthIsAboveValueRule(() => Model.ParentCageElement.Zbottom, false, () => string.Format(LocalizationProvider.Get("ShouldBeAboveErrorMessage"), "z" + LocalizationProvider.Get("Top"), LocalizationProvider.Get("ElementZbottom"))));

			Spacing = new ValidatableProperty<Length>(() => Model.Spacing, null);
            // The spacing needs a value, cannot be negative, and is compared against the parent
            // cage's minimal distance between transversal zone levels.
            Spacing.Validations.Add(new LengthMandatoryRule(() => string.Format(LocalizationProvider.Get("IsNeededErrorMessage"), LocalizationProvider.Get("Spacing")), () => true));
            Spacing.Validations.Add(new LengthGreaterOrEqualToZeroValidationRule());
            Spacing.Validations.Add(new LengthIsAboveValueRule(() => Model.ParentRectangularCage.CageProperties.MinimalDistanceBetweenTransversalZoneLevels, true, () => string.Format(LocalizationProvider.Get("ShouldBeAboveErrorMessage"), LocalizationProvider.Get("Spacing"), LocalizationProvider.Get("MinimalDistanceBetweenZone"))));

            // The child lists are filled only here, from the model's item lists as they are at
            // construction, so items added to the model later get no validator unless this object
            // is rebuilt.
            OverlappingHoops = new List<IValidatableFoldableSteelBar<IHoopFolding>>();
            foreach (IHoop hoop in Model.OverlappingHoopItems)
            {
                OverlappingHoops.Add(new ValidatableFoldableSteelBar<IHoopFolding>(hoop, _projectInfos));
            }
            Hoops = new List<IValidatableFoldableSteelBar<IHoopFolding>>();
            foreach (IHoop hoop in Model.HoopItems)
            {
                Hoops.Add(new ValidatableFoldableSteelBar<IHoopFolding>(hoop, _projectInfos));
            }

            // Unlike hoops, cross ties and stirrups also receive the zone model and the section
            // geometry.
            CrossTies = new List<IValidatableCrossTie>();
            foreach (ICrossTie crossTie in Model.CrossTieItems)
            {
                CrossTies.Add(new ValidatableCrossTie(crossTie, Model,_geometry,_projectInfos));
            }

            Stirrups = new List<IValidatableStirrup>();
            foreach (IStirrup stirrup in Model.StirrupItems)
            {
                Stirrups.Add(new ValidatableStirrup(stirrup, Model, _geometry, _projectInfos));
            }
        }

		/// <summary>
		/// Collects the transversal zones of every cage element in the parent cage, including this
		/// zone's own element, before filtering them.
		/// </summary>
		protected override List<string> AdditionalValidation()
		{
			List<string> result = base.AdditionalValidation();
            List<IRectangularTransversalZone> rectangularTransversalZones = new List<IRectangularTransversalZone>();
			foreach (IRectangularCageElement cageElement in Model.ParentRectangularCage.CageElementItems)
			{
				rectangularTransversalZones.AddRange(cageElement.GetTransversalZoneItems());
			}
            // The zone itself is removed first so it is not compared with itself; zones whose Ztop
            // equals this zone's Ztop stay in the list.
            rectangularTransversalZones.Remove(Model);
            rectangularTransversalZones.RemoveAll(n => n.Ztop < Model.Ztop);

            if(rectangularTransversalZones.Count > 0)
            {
                // After the descending sort by Ztop, the last entry is the zone with the lowest
                // Ztop that is still at or above this zone, i.e. the nearest one above.
                List<IRectangularTransversalZone> rectangularTransversalZonesOrderedByDiameter = rectangularTransversalZones.OrderByDescending(n => n.Ztop.Meters).ToList();
                List<Length> transversalLevels = rectangularTransversalZonesOrderedByDiameter[rectangularTransversalZonesOrderedByDiameter.Count - 1].GetTransversalLevels();

                // If that zone has no levels, there is nothing to measure and only the base errors
                // are returned.
                if (transversalLevels.Count == 0)
                {
                    return result;
                }

                // Example: last level of the zone above 2.000 m, Ztop 1.900 m, Spacing 0.150 m
                // gives 2000 − 1900 + 150 = 250 mm; with a 300 mm minimum this adds the error.
                // Both sides are rounded to whole millimetres first.
                if (Math.Round((transversalLevels[transversalLevels.Count - 1] - Model.Ztop + Model.Spacing).Millimeters) < Math.Round(Model.ParentRectangularCage.CageProperties.MinimalDistanceBetweenTransversalZoneLevels.Millimeters))
                {
                    // The minimum distance is shown in the project's unit system, followed by its
                    // unit symbol.
                    result.Add(string.Format(LocalizationProvider.Get("ZoneTooCloseFromPreviousZone"),
                        DataFormater.DataFormater.Formater<Length>(Model.ParentRectangularCage.CageProperties.MinimalDistanceBetweenTransversalZoneLevels, EnumDataFormat.MeterLength).Get(_projectInfos.UnitSystem) + " " + MeterLengthDataFormater.GetUnit(_projectInfos.UnitSystem)));
                }
             }
            
			return result;
		}
	}
}
