/*
 * Runs an SLS flexural check of a rectangular section for one bending sign, using the practical
 * steel areas chosen for it. The constructor captures the inputs and reads the top and bottom
 * areas once. GetSlsCheckResults then passes them to RectangularCompoundBendingSlsCheckService in
 * check mode.
 */
using UnitsNet;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results.Checks;
using ScageBusinessLibrary.Wall;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Results;

namespace KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural
{
    public class RectangularCheckServiceSls : IRectangularCheckServiceSls
    {
        private IRectangularDesignParameters _designParameters;

        public RectangularCheckServiceSls(IRectangularDesignParameters designParameters,
            IRectangularSectionGeometry rectangularSectionGeometry,
            IConcreteDesign concreteDesign,
            ISteelDesign steelDesign,
            EnumBendingSign bendingSign)
        {
            _designParameters = designParameters;
            _rectangularSection = rectangularSectionGeometry;
            _concreteDesign = concreteDesign;
            _steelDesign = steelDesign;
            _bendingSign = bendingSign;

            // The right-hand practical steel becomes the top layer and the left-hand steel the
            // bottom layer. Area is a value type, so later changes to the steel set do not reach
            // this instance.
            _asTop = designParameters.PracticalSteelSectionsSet.AsRight.Section;
            _asBottom = designParameters.PracticalSteelSectionsSet.AsLeft.Section;
            _steelPosition = designParameters.SteelPositionModule1;
        }
        public ISectionCheckResultsSlsFlexural GetSlsCheckResults()
        {
            // A new check service is built on each call, so repeated calls recompute from the
            // stored inputs.
            var rectangularSlsCheck = new RectangularCompoundBendingSlsCheckService(_designParameters, _rectangularSection, _concreteDesign, _steelDesign, _asTop, _asBottom);
            return rectangularSlsCheck.GetResults(_bendingSign, EnumCalculationType.Check);
        }
        private ISteelPositions _steelPosition { get; }
        private IRectangularSectionGeometry _rectangularSection { get; }
        private IConcreteDesign _concreteDesign { get; }
        private ISteelDesign _steelDesign { get; }
        private EnumBendingSign _bendingSign { get; }
        private Area _asTop { get; }
        private Area _asBottom { get; }


    }
}
