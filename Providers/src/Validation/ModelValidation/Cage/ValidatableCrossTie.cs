/*
 * Adds cross-tie checks on top of the foldable steel bar validation, using the transversal zone
 * and the section geometry passed in. AdditionalValidation keeps the base errors, then confirms
 * that a position exists before running the folding checks that depend on it.
 */
using System.Collections.Generic;
using ScageBusinessLibrary.SharedCage;
using ScageBusinessLibrary.Module2;
using UnitsNet;
using SydeNo.Validation;
using SydeNo.Validation.Rules;
using SydeNo.Localisation;
using SydeNo.ModelUtils;
using ScageBusinessLibrary.CalcParameters;

namespace Providers.Validation.ModelValidation.Cage
{
    public class ValidatableCrossTie : ValidatableFoldableSteelBar<ICrossTieFolding>, IValidatableCrossTie
    {
        private IRectangularTransversalZone _transversalZone;
        private IRectangularSectionGeometry _geometry;

        /// <summary>
        /// The zone supplies the top and lower levels that bound the overall group width, and the
        /// geometry supplies the thickness limit on the axial width.
        /// </summary>
        public ValidatableCrossTie(ICrossTie model
            , IRectangularTransversalZone transversalZone
            , IRectangularSectionGeometry geometry
            , IHasEnumSystem hasEnumSystem)
            : base(model, hasEnumSystem)
        {
            _transversalZone = transversalZone;
            _geometry = geometry;
        }

        /// <summary>
        /// Model is held as the base type; this cast exposes the cross-tie members and yields null
        /// if the model is not an ICrossTie.
        /// </summary>
        private ICrossTie _crossTie
        {
            get { return this.Model as ICrossTie; }
        }

        protected override List<string> AdditionalValidation()
        {
            var respose = base.AdditionalValidation();

            // A missing position adds one error and skips every folding check, since each of them
            // reads Position. With no folding, nothing further is added.
            if (CheckPosition(respose))
            {
                if (_crossTie.Folding != null)
                {
                    // The mandrel must be at least the widest bar group across both sides between
                    // the zone top and its lower transversal level.
                    if(_crossTie.Folding.Mandrel < _crossTie.Position.GetMaxGroupOverallWidthForBothSide(_transversalZone.Ztop, _transversalZone.GetLowerTransversalLevel()))
                          respose.Add(string.Format(LocalizationProvider.Get("CrossTieMandrelTooShort"), _crossTie.PositionCode));
               
                    if (_crossTie.GetAdditionnalWidthWhenDoubleGroupBar() > _crossTie.Folding.AdditionalLength)
                        respose.Add(string.Format(LocalizationProvider.Get("CrossTieAdditionalLengthTooShort"), _crossTie.PositionCode));

                    // An axial width greater than the section thickness is reported. Each message
                    // names the tie by its PositionCode.
                    if (_crossTie.GetAxialWidth() > _geometry.Thickness)
                        respose.Add(string.Format(LocalizationProvider.Get("CrossTieLengthTooLong"), _crossTie.PositionCode)); 
                }
            }

            return respose;
        }

        /// <summary>
        /// Appends its error to the shared list and returns whether the later checks may run.
        /// </summary>
        private bool CheckPosition(List<string> errors)
        {
            if(_crossTie.Position ==null)
            {
                errors.Add(LocalizationProvider.Get("CrossTiePositionInvalid"));
                return false;
            }
            return true;
        }
    }
}
