/*
 * Validates a stirrup on top of the folding checks of its base class, using the transversal zone
 * it belongs to and the section geometry. After the base errors it requires a position. When both
 * a position and a folding are present, it compares the folding's mandrel and additional length,
 * and the stirrup's axial width, with values derived from the position, the zone and the section.
 */
using System.Collections.Generic;
using SydeNo.ModelUtils;
using SydeNo.Validation;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Module2;
using SydeNo.Localisation;
using Providers.DataFormater;

namespace Providers.Validation.ModelValidation.Cage
{
    /// <summary>
    /// Stirrup validatable element
    /// </summary>
    public class ValidatableStirrup : ValidatableFoldableSteelBar<IStirrupFolding>, IValidatableStirrup
    {

        private IRectangularTransversalZone _transversalZone;
        private IRectangularSectionGeometry _geometry;

        /// <summary>
        /// Stirrup validatable default constructor
        /// </summary>
        /// <param name="model">>Stirrup object to validate</param>
        /// <param name="transversalZone">Transversal zone of the stirrup</param>
        /// <param name="geometry">Section geometry</param>
        /// <param name="hasEnumSystem">Unit system provider</param>
        public ValidatableStirrup(IStirrup model, IRectangularTransversalZone transversalZone, IRectangularSectionGeometry geometry, IHasEnumSystem hasEnumSystem) : base(model, hasEnumSystem)
        {
            _transversalZone = transversalZone;
            _geometry = geometry;
        }



        /// <summary>
        /// Model typed as IStirrup; the constructor only accepts an IStirrup, so the cast holds for
        /// models passed there.
        /// </summary>
        private IStirrup _stirrup => Model as IStirrup;



        /// <summary>
        /// Additionnal validation
        /// </summary>
        /// <returns>Errors List</returns>
        protected override List<string> AdditionalValidation()
        {
            var errors = base.AdditionalValidation();

            // Without a position, or without a folding (which the base already reports), the three
            // dimensional checks are skipped.
            if (CheckPosition(errors))
                if (_stirrup.Folding != null)
                {
                    // The mandrel must be at least the widest bar group on both sides between the
                    // zone's top and its lower transversal level.
                    if (_stirrup.Folding.Mandrel < _stirrup.Position.GetMaxGroupOverallWidthForBothSide(_transversalZone.Ztop, _transversalZone.GetLowerTransversalLevel()))
                        errors.Add(string.Format(LocalizationProvider.Get("StirrupMandrelTooShort"), _stirrup.PositionCode));
                    if (_stirrup.GetAdditionnalWidthWhenDoubleGroupBar() > _stirrup.Folding.AdditionalLength)
                        errors.Add(string.Format(LocalizationProvider.Get("StirrupAdditionalLengthTooShort"), _stirrup.PositionCode));
                    // The stirrup's axial width may not exceed the section thickness; each message
                    // names the stirrup by its position code.
                    if (_stirrup.GetAxialWidth() > _geometry.Thickness)
                        errors.Add(string.Format(LocalizationProvider.Get("StirrupLengthTooLong"), _stirrup.PositionCode));
                }

            return errors;
        }

        /// <summary>
        /// Check position informations
        /// </summary>
        /// <param name="errors">List of validation result errors</param>
        /// <returns>true if position is valid, false otherwise</returns>
        private bool CheckPosition(List<string> errors)
        {
            if (_stirrup.Position == null)
            {
                errors.Add(LocalizationProvider.Get("StirrupPositionInvalid"));
                return false;
            }
            return true;
        }
    }
}
