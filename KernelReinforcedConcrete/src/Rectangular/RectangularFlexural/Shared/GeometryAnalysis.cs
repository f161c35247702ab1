using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results.Design.Uls.Flexural.MuAnalysis;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.Shared
{
    /// <summary>
    /// Steel depths of a rectangular section seen from its compressed face: under positive bending
    /// the tension steel is the bottom layer (Dbottom from the bottom face), under negative bending
    /// the section is turned over and the top layer (Dtop) is the tension steel.
    /// </summary>
    public class GeometryAnalysis : IGeometryAnalysis
    {
        public GeometryAnalysis(IRectangularDesignParameters designParameters, IRectangularSectionGeometry rectangularSection, EnumBendingSign bendingSign)
        {
            var tensionSteelCover = bendingSign == EnumBendingSign.Positive ? designParameters.SteelPositionModule1.Dbottom : designParameters.SteelPositionModule1.Dtop;
            var compressionSteelCover = bendingSign == EnumBendingSign.Positive ? designParameters.SteelPositionModule1.Dtop : designParameters.SteelPositionModule1.Dbottom;
            BottomSteelPositionFromTop = rectangularSection.Thickness - tensionSteelCover;
            TopSteelPositionFromTop = compressionSteelCover;
            // d'/d, for example 0.05 / 0.45 = 0.11.
            DeltaPrime = TopSteelPositionFromTop / BottomSteelPositionFromTop;
        }

        public double DeltaPrime { get; }

        public Length BottomSteelPositionFromTop { get; }

        public Length TopSteelPositionFromTop { get; }
    }
}
