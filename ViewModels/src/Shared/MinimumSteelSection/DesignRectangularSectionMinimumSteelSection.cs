/*
 * Computes minimum steel areas for a rectangular section from the geometry, concrete, steel and
 * bar-position objects given to the constructor, reading them again at each call. Calculate
 * gathers bottom and top longitudinal minima and one transversal minimum into a results object.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Results.Design.MinimumSteelSection;
using ScageBusinessLibrary.Wall;
using System;
using UnitsNet;

namespace ViewModels.Shared.MinimumSteelSection
{
    public class DesignRectangularSectionMinimumSteelSection
    {
        private readonly IRectangularSectionGeometry RectangularSection;
        private readonly IConcreteDesign ConcreteDesign;
        private readonly ISteelDesign SteelDesign;
        private readonly ISteelPositions SteelPosition;

        public DesignRectangularSectionMinimumSteelSection(IRectangularSectionGeometry rectangularSectionGeometry, IConcreteDesign concreteDesign, ISteelDesign steelDesign, ISteelPositions steelPosition)
        {
            RectangularSection = rectangularSectionGeometry;
            ConcreteDesign = concreteDesign;
            SteelDesign = steelDesign;
            SteelPosition = steelPosition;
        }

        public DesignRectangularSectionMinimumSteelSectionResults Calculate()
        => new DesignRectangularSectionMinimumSteelSectionResults()
        {
            AsLongitudinalMinimumBottom = MinimumLongitudinalSteelSection(SteelPosition.Dbottom),
            AsLongitudinalMinimumTop = MinimumLongitudinalSteelSection(SteelPosition.Dtop),
            AsTransversalMinimum = MinimumTransversalSteelSection(),
        };

        /// <summary>
        /// The depth d is Thickness minus steelPosition, and the larger of 0.26·fctm/fyk·b·d and
        /// 0.0013·b·d is returned. For example, fctm 2.9 MPa, fyk 500 MPa, width 1 m, thickness
        /// 0.30 m and position 0.05 m give d = 0.25, and 0.000377 beats 0.000325, so the result is
        /// 0.000377 m².
        /// </summary>
        public Area MinimumLongitudinalSteelSection(Length steelPosition)
        {
            Area minimumSteelSection1 = Area.FromSquareMeters(0.26 * ConcreteDesign.Fctm.Megapascals /
                SteelDesign.Fyk.Megapascals * RectangularSection.Width.Meters *
                (RectangularSection.Thickness.Meters - steelPosition.Meters));
            Area minimumSteelSection2 = Area.FromSquareMeters(0.0013 * RectangularSection.Width.Meters *
                (RectangularSection.Thickness.Meters - steelPosition.Meters));

            return Area.FromSquareMeters(Math.Max(minimumSteelSection1.SquareMeters, minimumSteelSection2.SquareMeters));
        }

        /// <summary>
        /// With fck 25 MPa, fyk 500 MPa and width 1 m, this gives 0.08·5/500·1 = 0.0008 m².
        /// </summary>
        public Area MinimumTransversalSteelSection()
            => Area.FromSquareMeters(0.08 * Math.Sqrt(ConcreteDesign.Fck.Megapascals) /
                SteelDesign.Fyk.Megapascals * RectangularSection.Width.Meters);
    }
}
