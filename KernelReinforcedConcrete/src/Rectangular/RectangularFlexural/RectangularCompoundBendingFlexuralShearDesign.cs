/*
 * Designs a rectangular section under bending combined with axial force, for positive bending,
 * negative bending or both. It then designs for shear and, when practical steel is given, checks
 * SLS stresses and crack opening. The constructor caches four precomputed flexural statuses and
 * the material designs. Calculate sends each requested sign through GetFlexuralDesign, which picks
 * a design service by status. The ULS flexural areas then set the governing vertical steel and its
 * depth for the shear service. Results are returned and also exposed through the public
 * properties.
 */
using System;
using System.Collections.Generic;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.PartiallyCompressed;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.SimpleTension;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.FullyCompressed;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.FullyOnTension;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.NullDesign;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.Shared;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.StatusAnalysis;
using KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural;
using KernelReinforcedConcrete.Shear;
using KernelReinforcedConcrete.SlsCrack;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Shared;
using ScageBusinessLibrary.Results.Design.Sls;
using ScageBusinessLibrary.Results.Design.Sls.Crack.Interfaces;
using ScageBusinessLibrary.Results.Design.Sls.Flexural.Interfaces;
using ScageBusinessLibrary.Results.Design.Uls;
using ScageBusinessLibrary.Results.Design.Uls.Shear;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;
using Math = System.Math;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural
{
    public class RectangularCompoundBendingFlexuralShearDesign
    {
        #region General fields

        /// <summary>
        /// All four statuses are read once from the status object in the constructor. Each one
        /// selects the design branch for one sign and combination in GetFlexuralDesign.
        /// </summary>
        private readonly EnumCompoundBendingStatus _ulsPositiveFlexuralStatus;
        private readonly EnumCompoundBendingStatus _slsPositiveFlexuralStatus;
        private readonly EnumCompoundBendingStatus _ulsNegativeFlexuralStatus;
        private readonly EnumCompoundBendingStatus _slsNegativeFlexuralStatus;
        
        private readonly IRectangularDesignParameters _designParametersInitial;
        private readonly IRectangularSectionGeometry _rectangularSection;
        private readonly IDesignMaterials _designMaterials;
        private readonly IConcreteDesign _concreteDesignUls;
        private readonly IConcreteDesign _concreteDesignSls;
        private readonly ISteelDesign _steelDesignUls;
        private readonly ISteelDesign _steelDesignSls;

        public IRectangularDesignParameters DesignParametersModified { get; internal set; }

        /// <summary>
        /// These factors are passed unchanged to the partially compressed, fully tensioned and
        /// fully compressed services and are not read in this class.
        /// </summary>
        private readonly IDictionary<Enum, IPartialFactorSet> _partialFactorsGetter;
        private readonly bool _muLuGraphicsRequested;
        private readonly ICrackOpeningInputParameters _crackOpeningInputParameters;
        private readonly EnumCalculationSide
            _calculationSide;
        /// <summary>
        /// The Positive and Negative flags decide which signs are designed and checked. If neither
        /// is set, no flexural design runs and shear receives zero vertical steel.
        /// </summary>
        private readonly RectangularFlexuralCalculationSidesToBeCalculated _sidesToBeCalculated;
        private readonly IRectangularCompoundBendingFlexuralStatus _compoundBendingFlexuralStatus;

        #endregion

        /// <summary>
        /// The constructor only stores inputs and runs no calculation. designMaterials and
        /// designParameters are dereferenced here, so neither may be null.
        /// </summary>
        public RectangularCompoundBendingFlexuralShearDesign(EnumCalculationSide calculationSide, RectangularFlexuralCalculationSidesToBeCalculated sidesToBeCalculated, IRectangularCompoundBendingFlexuralStatus compoundBendingFlexuralStatus,
            IRectangularDesignParameters designParameters, IRectangularSectionGeometry rectangularSectionGeometry,
            IDesignMaterials designMaterials, IDictionary<Enum, IPartialFactorSet> partialFactorsGetter, bool muLuGraphicsRequested)
        {
            _calculationSide = calculationSide;
            _sidesToBeCalculated = sidesToBeCalculated;
            _compoundBendingFlexuralStatus = compoundBendingFlexuralStatus;
            _ulsPositiveFlexuralStatus = compoundBendingFlexuralStatus.UlsFlexuralStatusPositive;
            _slsPositiveFlexuralStatus = compoundBendingFlexuralStatus.SlsFlexuralStatusPositive;
            _ulsNegativeFlexuralStatus = compoundBendingFlexuralStatus.UlsFlexuralStatusNegative;
            _slsNegativeFlexuralStatus = compoundBendingFlexuralStatus.SlsFlexuralStatusNegative;
            _designParametersInitial = designParameters;
            _rectangularSection = rectangularSectionGeometry;
            _designMaterials = designMaterials;
            _concreteDesignUls = designMaterials.ConcreteDesignUls;
            _concreteDesignSls = designMaterials.ConcreteDesignSls;
            _steelDesignUls = designMaterials.SteelDesignUls;
            _steelDesignSls = designMaterials.SteelDesignSls;
            _partialFactorsGetter = partialFactorsGetter;
            _muLuGraphicsRequested = muLuGraphicsRequested;
            _crackOpeningInputParameters = designParameters.CrackOpeningInputParameters;
        }

        /// <summary>
        /// -To be called at the end of the kernel process in BusinessLogic.
        /// </summary>
        /// <value>Design: returns a "SectionResults" class defined in ScageBusinessLibrary.</value>
        public ISectionResults Calculate()
        {
            // Each sign's ULS and SLS designs are separate service calls. A sign that is not
            // requested leaves its two results null, and those nulls go into the SLS and ULS
            // wrappers.
            var results = new SectionResults();
            ISectionDesignResultsUlsFlexural positiveFlexuralUls=null;
            ISectionDesignResultsSlsFlexural positiveFlexuralSls=null;
            ISectionDesignResultsUlsFlexural negativeFlexuralUls=null;
            ISectionDesignResultsSlsFlexural negativeFlexuralSls=null;
            if (_sidesToBeCalculated.Positive)
            {
                // GetFlexuralDesign returns a full section result, but only the branch for this
                // sign and combination is kept.
                positiveFlexuralUls = GetFlexuralDesign(EnumBendingSign.Positive, EnumSlsUls.Uls,
                    _ulsPositiveFlexuralStatus).Design.Uls.PositiveFlexural;
                positiveFlexuralSls = GetFlexuralDesign(EnumBendingSign.Positive, EnumSlsUls.Sls,
                    _slsPositiveFlexuralStatus).Design.Sls.PositiveFlexural;
            }

            if (_sidesToBeCalculated.Negative)
            {
                negativeFlexuralUls = GetFlexuralDesign(EnumBendingSign.Negative, EnumSlsUls.Uls,
                    _ulsNegativeFlexuralStatus).Design.Uls.NegativeFlexural;
                negativeFlexuralSls = GetFlexuralDesign(EnumBendingSign.Negative, EnumSlsUls.Sls,
                    _slsNegativeFlexuralStatus).Design.Sls.NegativeFlexural;
            }

            results.Design.Sls = new SectionDesignResultsSls(_calculationSide, positiveFlexuralSls, negativeFlexuralSls);
            // SlsDesign and UlsDesign are assigned only here, so they stay null until Calculate
            // has run.
            SlsDesign = results.Design.Sls;

            results.Design.Uls = new SectionDesignResultsUls(_calculationSide, positiveFlexuralUls, negativeFlexuralUls);
            UlsDesign = results.Design.Uls;


            // The governing vertical steel for shear is the largest ULS area on either face across
            // the designed signs. Its depth from the top is measured to the face that holds it.
            Area maxAsVertical;
            if (positiveFlexuralUls != null && negativeFlexuralUls != null)
            {
                // Example: positive AsTop 2 and AsBottom 5 cm², negative AsTop 4 and AsBottom 1
                // cm², give maxAsTop 4, maxAsBottom 5 and maxAsVertical 5 cm². Because the bottom
                // is larger, the depth is Thickness − Dbottom, and a tie also picks the bottom
                // face.
                var maxAsTop = Area.FromSquareMeters(Math.Max(positiveFlexuralUls.AsTop.SquareMeters, negativeFlexuralUls.AsTop.SquareMeters));
                var maxAsBottom = Area.FromSquareMeters(Math.Max(positiveFlexuralUls.AsBottom.SquareMeters, negativeFlexuralUls.AsBottom.SquareMeters));
                maxAsVertical = Area.FromSquareMeters(Math.Max(maxAsTop.SquareMeters, maxAsBottom.SquareMeters));
                results.BottomSteelPositionFromTop = maxAsBottom >= maxAsTop
                    ? _rectangularSection.Thickness - _designParametersInitial.SteelPositionModule1.Dbottom
                    : _rectangularSection.Thickness - _designParametersInitial.SteelPositionModule1.Dtop;
            }
            else if (positiveFlexuralUls != null)
            {
                // With only positive bending designed, the bottom steel is taken as governing and
                // its depth comes from Dbottom.
                maxAsVertical = positiveFlexuralUls.AsBottom;
                results.BottomSteelPositionFromTop = _rectangularSection.Thickness - _designParametersInitial.SteelPositionModule1.Dbottom;
            }
            else if (negativeFlexuralUls != null)
            {
                // With only negative bending designed, the top steel is taken as governing and its
                // depth comes from Dtop.
                maxAsVertical = negativeFlexuralUls.AsTop;
                results.BottomSteelPositionFromTop = _rectangularSection.Thickness - _designParametersInitial.SteelPositionModule1.Dtop;
            }
            else
            {
                maxAsVertical = Area.Zero; //Should never happen
                results.BottomSteelPositionFromTop = _rectangularSection.Thickness - _designParametersInitial.SteelPositionModule1.Dtop;

            }

            // Shear uses only the ULS materials. It runs after flexure because it needs
            // maxAsVertical and the steel depth computed above.
            var shearService = new UlsShearService(maxAsVertical, results.BottomSteelPositionFromTop, _designParametersInitial, _rectangularSection, _steelDesignUls, _concreteDesignUls);
            shearService.Calculate();
            // GetResults is called twice: once cast for the section result, and once for the
            // public property.
            results.Design.Uls.Shear = (ISectionDesignResultsUlsShear)shearService.GetResults();
            UlsRectangularShearResults = shearService.GetResults();

            // SLS stress checks and crack opening run only when a practical steel set is supplied.
            // Otherwise results.SlsCheck and SlsCrackCheckResults are left untouched.
            if (ArePracticalSteelSectionsProvided(_designParametersInitial.PracticalSteelSectionsSet))
            {
                if (_sidesToBeCalculated.Positive)
                {
                    var checkService = new RectangularCheckServiceSls(_designParametersInitial, _rectangularSection, _concreteDesignSls, _steelDesignSls, EnumBendingSign.Positive);
                    results.SlsCheck.PositiveFlexural = checkService.GetSlsCheckResults();
                }

                if (_sidesToBeCalculated.Negative)
                {
                    var checkService = new RectangularCheckServiceSls(_designParametersInitial, _rectangularSection, _concreteDesignSls, _steelDesignSls, EnumBendingSign.Negative);
                    results.SlsCheck.NegativeFlexural = checkService.GetSlsCheckResults();
                }

                // The crack service is built whatever the flag, but its Calculate runs only when
                // crack opening is requested. It receives the per-sign check results, which stay
                // unset for signs not requested.
                var crackService = new SlsCrackService(_designParametersInitial, _rectangularSection, _designMaterials, _sidesToBeCalculated, _calculationSide, _crackOpeningInputParameters, 0);
                results.SlsCheck.CrackResults = _crackOpeningInputParameters.CrackOpeningRequested
                    ? crackService.Calculate(results.SlsCheck.PositiveFlexural, results.SlsCheck.NegativeFlexural)
                    : null;
                SlsCrackCheckResults = results.SlsCheck.CrackResults;
            }

        
            return results;
        }

        /// <summary>
        /// Returns false for a null set, or when both AsLeft and AsRight are zero cm². One nonzero
        /// side is enough: AsLeft 3 cm² with AsRight 0 returns true.
        /// </summary>
        private bool ArePracticalSteelSectionsProvided(ISteelSectionsSet practicalSteelSectionsSet)
        {
            if (practicalSteelSectionsSet == null) return false;
            if (practicalSteelSectionsSet.AsLeft.Section.SquareCentimeters == 0 &&
                practicalSteelSectionsSet.AsRight.Section.SquareCentimeters == 0) return false;
            return true;
        }

        /// <summary>
        /// Maps a status to a design service, and each service returns a full ISectionResults for
        /// one sign and combination. The simple tension design ignores bendingSign.
        /// </summary>
        private ISectionResults GetFlexuralDesign(EnumBendingSign bendingSign, EnumSlsUls combination, EnumCompoundBendingStatus bendingStatus)
        {
            ISectionResults retVal = null;
            switch (bendingStatus)
            {
                // Both partially compressed cases use one service. It is given the whole status
                // object, not the case matched here.
                case EnumCompoundBendingStatus.PartiallyCompressedOnTop:
                case EnumCompoundBendingStatus.PartiallyCompressedOnBottom:

                    var partiallyCompressedService = new RectangularCompoundBendingPartiallyCompressedService(_designParametersInitial, _designMaterials, _rectangularSection, _compoundBendingFlexuralStatus, _partialFactorsGetter, _muLuGraphicsRequested);
                    retVal = partiallyCompressedService.GetResults(bendingSign, combination);
                    break;

                case EnumCompoundBendingStatus.FullyOnTension:

                    var onTensionService = new RectangularCompoundBendingFullyOnTensionService(_designParametersInitial, _designMaterials, _compoundBendingFlexuralStatus, _rectangularSection, _calculationSide, _partialFactorsGetter, _muLuGraphicsRequested);
                    retVal = onTensionService.GetResults(bendingSign, combination);
                    break;

                // Both fully compressed cases likewise share one service, which receives the
                // status object and calculation side.
                case EnumCompoundBendingStatus.FullyCompressedOnTop:
                case EnumCompoundBendingStatus.FullyCompressedOnBottom:

                    var fullyOnCompressionService = new RectangularCompoundBendingFullyCompressedService(_designParametersInitial, _designMaterials, _compoundBendingFlexuralStatus, _rectangularSection, _calculationSide, _partialFactorsGetter, _muLuGraphicsRequested);
                    retVal = fullyOnCompressionService.GetResults(bendingSign, combination);
                    break;

                case EnumCompoundBendingStatus.SimpleTension:

                    var simpleTensionDesign = new RectangularCompoundBendingSimpleTensionDesign(_designParametersInitial, _designMaterials, _calculationSide);
                    retVal = simpleTensionDesign.GetResults(combination);
                    break;

                // SimpleCompressed reuses the fully compressed service, then relabels the ULS
                // result of the requested sign as SimpleCompressed so it is reported under that
                // status. The SLS result keeps whatever status the service set.
                case EnumCompoundBendingStatus.SimpleCompressed:

                    var onCompressionEqualSections = new RectangularCompoundBendingFullyCompressedService(_designParametersInitial, _designMaterials, _compoundBendingFlexuralStatus, _rectangularSection, _calculationSide, _partialFactorsGetter, _muLuGraphicsRequested);
                    retVal = onCompressionEqualSections.GetResults(bendingSign, combination);
                    switch (bendingSign)
                    {
                        case EnumBendingSign.Positive:
                            if (combination == EnumSlsUls.Uls)
                            {
                                retVal.Design.Uls.PositiveFlexural.CompoundBendingStatus =
                                    EnumCompoundBendingStatus.SimpleCompressed;
                            }
                            break;
                        case EnumBendingSign.Negative:
                            if (combination == EnumSlsUls.Uls)
                            {
                                retVal.Design.Uls.NegativeFlexural.CompoundBendingStatus =
                                    EnumCompoundBendingStatus.SimpleCompressed;
                            }
                            break;
                    }
                    break; 

                // ReinforcementNoNeeded and any unlisted status both give an all-zero design, so
                // retVal never leaves this switch null.
                case EnumCompoundBendingStatus.ReinforcementNoNeeded:

                    var nullDesign = new RectangularNullDesign();
                    retVal = nullDesign.GetNullDesign(combination, _calculationSide);
                    break;
                default:
                    var defaultNullDesign = new RectangularNullDesign();
                    retVal = defaultNullDesign.GetNullDesign(combination, _calculationSide);
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// UlsDesign, SlsDesign, shear results and crack results are exposed separately from the
        /// returned ISectionResults; each is filled by Calculate.
        /// </summary>
        public ISectionDesignResultsUls UlsDesign { get; set; }

        public ISectionDesignResultsSls SlsDesign { get; set; }

        public ISectionDesignResultsUlsShear UlsRectangularShearResults { get; internal set; }
        /// <summary>
        /// Set only inside the practical-steel branch, and null when crack opening was not
        /// requested.
        /// </summary>
        public ISectionCheckResultsSlsCrackResults SlsCrackCheckResults { get; set; }
    }
}
