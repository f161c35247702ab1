/*
 * Designs a rectangular reinforced concrete section. Calculate first decides, from the load
 * moments, which bending signs to design for. It then runs a compound bending status analysis for
 * that choice of sides. Finally it passes the status, materials and partial factors to the
 * combined flexural and shear design and returns that design's section results. The chosen sides
 * and calculation side are held in fields, so DefineSidesToBeCalculated must run before
 * IdentifyCalculationSide, and both must run before the design step.
 */
using KernelReinforcedConcrete.Rectangular.RectangularFlexural;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.Shared;
using KernelReinforcedConcrete.Rectangular.RectangularFlexural.StatusAnalysis;
using ScageBusinessLibrary.KernelInputs;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Shared;

namespace KernelReinforcedConcrete.Rectangular
{
    public class RectangularDesignService : IRectangularDesignService
    {
        /// <summary>
        /// Records which bending signs carry usable moments; it is set on each Calculate and read
        /// by IdentifyCalculationSide.
        /// </summary>
        internal RectangularFlexuralCalculationSidesToBeCalculated _sidesToBeCalculated { get; private set; }
        private EnumCalculationSide _calculationSide { get; set; }
        private IDesignRectangularSectionInput _input;
        private IRectangularCompoundBendingFlexuralStatus _compoundBendingFlexuralStatus { get; set; }
        public ISectionResults DesignRectangularSectionResult { get; private set; }
        
        /// <summary>
        /// Each call overwrites the stored input, the sides and the result, so an instance only
        /// reflects its latest call.
        /// </summary>
        public ISectionResults Calculate(IDesignRectangularSectionInput input)
        {
            _input = input;
            _sidesToBeCalculated = DefineSidesToBeCalculated(input.DesignParameters);
            // IdentifyCalculationSide reads the field set on the previous line rather than taking
            // an argument, so these two steps cannot be swapped.
            _calculationSide = IdentifyCalculationSide();
            DesignRectangularSectionResult = CompoundBendingFlexuralShearDesign(_input, _calculationSide);
            return DesignRectangularSectionResult;
        }
        
        private ISectionResults CompoundBendingFlexuralShearDesign(
            IDesignRectangularSectionInput input, EnumCalculationSide calculationSide)
        {
            // The status analysis is generated before the design object is built because the
            // design receives this same status instance and reads its analysis.
            _compoundBendingFlexuralStatus = new RectangularCompoundBendingFlexuralStatus(
                input.DesignParameters, input.RectangularSection, input.DesignMaterials.ConcreteDesignUls,
                input.DesignMaterials.ConcreteDesignSls, calculationSide);
            _compoundBendingFlexuralStatus.GenerateAnalysisAndStatus();
            var compoundBendingFlexuralShearDesign = new RectangularCompoundBendingFlexuralShearDesign(
                _calculationSide, _sidesToBeCalculated, _compoundBendingFlexuralStatus,
                input.DesignParameters, input.RectangularSection, input.DesignMaterials, input.PartialFactorsGetter,
                input.MuLuGraphicsRequested);
            return compoundBendingFlexuralShearDesign.Calculate();
        }
        
        private RectangularFlexuralCalculationSidesToBeCalculated DefineSidesToBeCalculated(
            ScageBusinessLibrary.Wall.IRectangularDesignParameters designParameters)
        {
            // A side counts only when both its ULS and SLS moments are numbers. For example, a ULS
            // MPos of 120 kN·m with an SLS MPos of NaN leaves Positive false.
            var considerPositive = !double.IsNaN(designParameters.LoadSection.Uls.MPos.KilonewtonMeters) &&
                                   !double.IsNaN(designParameters.LoadSection.Sls.MPos.KilonewtonMeters);
            var considerNegative = !double.IsNaN(designParameters.LoadSection.Uls.MNeg.KilonewtonMeters) &&
                                   !double.IsNaN(designParameters.LoadSection.Sls.MNeg.KilonewtonMeters);
            //this is to have consistency within the code, the UI does not allow to run the calculation without both values
            return new RectangularFlexuralCalculationSidesToBeCalculated(considerPositive, considerNegative);
        }

        private EnumCalculationSide IdentifyCalculationSide()
        {
            if (_sidesToBeCalculated.Positive && _sidesToBeCalculated.Negative) return EnumCalculationSide.PositiveAndNegative;
            if (_sidesToBeCalculated.Positive) return EnumCalculationSide.Positive;
            if (_sidesToBeCalculated.Negative) return EnumCalculationSide.Negative;
            // Neither sign has both moments defined, so the design runs with None.
            return EnumCalculationSide.None;
        }
    }
}
