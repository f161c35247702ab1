/*
 * Computes serviceability stresses in a rectangular reinforced-concrete section under axial force
 * plus bending. GetResults reads the SLS axial force and moment and moves the moment to the bottom
 * fibre. It then builds the steel terms: area, first moment and second moment about that fibre,
 * each scaled by AlphaE. ReachEquilibriumByIteration calls the equilibrium service repeatedly,
 * feeding back the bottom stress and slope of the linear stress diagram until the compressed
 * concrete depth stops moving. The final diagram yields concrete and steel stresses, the neutral
 * axis and a bending status. The computed fields are instance state, so GetResults must set them
 * before the iteration reads them.
 */
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using ScageBusinessLibrary.Results.Checks;
using ScageBusinessLibrary.Results.Checks.Shared;
using System;
using UnitsNet;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;

namespace KernelReinforcedConcrete.Rectangular.SlsRectangularFlexural
{
    public class RectangularCompoundBendingSlsCheckService
    {
        private readonly IRectangularDesignParameters _designParameters;
        private readonly IRectangularSectionGeometry _rectangularSection;
        private readonly ISteelDesign _steelDesign;
        private readonly Area _asTop, _asBottom;
        /// <summary>
        /// Filled on each GetResults call; _m is the moment about the bottom fibre, not about
        /// mid-depth.
        /// </summary>
        private Force _n {get;set;}
        private Torque _m {get;set;}
        /// <summary>
        /// Bar heights measured up from the bottom fibre, the same origin the equilibrium service
        /// uses for x1 and x2.
        /// </summary>
        private Length _zTop { get; set; }
        private Length _zBottom { get; set; }
        /// <summary>
        /// Steel terms scaled by AlphaE: area, first moment and second moment about the bottom
        /// fibre, in m² and m-based units.
        /// </summary>
        private Area _sa { get; set; }
        private double _ma { get; set; }
        private double _ia { get; set; }
        /// <summary>
        /// Bounds of the compressed concrete zone from the latest equilibrium pass, measured from
        /// the bottom fibre.
        /// </summary>
        private Length _x1New {get;set;}
        private Length _x2New {get;set;}
        private Length _compressedHeightNotCracked {get;set;}
        /// <summary>
        /// Convergence is reached when the moving edge of the compressed zone shifts by 1 mm or
        /// less between passes.
        /// </summary>
        private readonly Length _tolX = Length.FromMeters(0.001);

        public RectangularCompoundBendingSlsCheckService(IRectangularDesignParameters designParameters, IRectangularSectionGeometry rectangularSectionGeometry, IConcreteDesign concreteDesign, ISteelDesign steelDesign, Area asTop, Area asBottom)
        {
            _designParameters = designParameters;
            _rectangularSection = rectangularSectionGeometry;
            _steelDesign = steelDesign;
            _asTop = asTop;
            _asBottom = asBottom;
        }

        /// <summary>
        /// Order matters: N must be set before M, because M adds N·h/2, and z must be set before Ma
        /// and Ia use it.
        /// </summary>
        public ISectionCheckResultsSlsFlexural GetResults(EnumBendingSign bendingSign, EnumCalculationType calculationType)
        {
            _n = CalculateSlsN();
            _m = CalculateSlsM(bendingSign);
            _zTop = CalculateZTop();
            _zBottom = CalculateZBottom();

            if (calculationType == EnumCalculationType.Check)
            {
                // In check mode, a near-zero shifted moment or both steel areas at or below 1e-6
                // m² (0.01 cm²) skip the iteration. Such a section returns zero stresses with the
                // neutral axis at mid-thickness.
                if (Math.Abs(_m.MeganewtonMeters) < Constants.ToleranceDouble || (_asTop.SquareMeters <= 1e-6 && _asBottom.SquareMeters <= 1e-6))
                {
                    return GetNullResults();
                }
            }

            _sa = CalculateSa();
            _ma = CalculateMa();
            _ia = CalculateIa();

            return ReachEquilibriumByIteration(bendingSign);
        }

        private ISectionCheckResultsSlsFlexural GetNullResults()
        {
            return new SectionCheckResultsSlsFlexural
            {
                CompressedHeightNotCracked = Length.Zero,
                ConcreteBottomStress = Pressure.Zero,
                ConcreteTopStress = Pressure.Zero,
                NeutralAxisPosition = _rectangularSection.Thickness / 2,
                SectionStatus = EnumCrackSectionStatus.NotCracked,
                SigmaC = Pressure.Zero,
                SigmaS1 = Pressure.Zero,
                SigmaS2 = Pressure.Zero,
                SlopeStressDiagram = 0,
                SteelBottomStress = Pressure.Zero,
                SteelTopStress = Pressure.Zero,
            };
        }

        /// <summary>
        /// Each pass solves equilibrium for the current compressed zone and returns a new bottom
        /// stress b (MPa) and slope k (MPa/m) of σ(z) = b + k·z. The next pass uses these to place
        /// the zone again.
        /// </summary>
        private ISectionCheckResultsSlsFlexural ReachEquilibriumByIteration(EnumBendingSign bendingSign)
        {
            Length x1, x2 = Length.Zero;
            Pressure concreteBottomStress = Pressure.Zero, concreteTopStress = Pressure.Zero, sigmaSb;
            double slope = 0;
            ICompoundBendingSlsEquilibriumResults eq;
            int j = 0;
            int jmax = 100;
            bool aux = true;
            // Starting from b = 0 and k = 0 makes the first pass treat the whole thickness as
            // compressed, which is the uncracked section.
            x2 = Length.Zero;
            x1 = _rectangularSection.Thickness;

            do
            {
                j++;
                // Holds the bottom stress passed into this pass; after the loop it is the value
                // the steel stresses are built from.
                sigmaSb = concreteBottomStress;
                var service = new RectangularCompoundBendingSlsEquilibriumService(_sa, _ma, _ia, _rectangularSection,
                    concreteBottomStress, slope, _n, _m);
                eq = service.GetSlsEquilibrium();

                concreteBottomStress = eq.ConcreteBottomStress;
                // Top concrete stress is the diagram evaluated at z = h; for example b = -2, k =
                // 10, h = 0.3 gives 1 MPa.
                concreteTopStress = Pressure.FromMegapascals(eq.ConcreteBottomStress.Megapascals +
                                                             eq.SlopeStressDiagram * _rectangularSection.Thickness.Meters);
                slope = eq.SlopeStressDiagram;
                _x1New = eq.X1;
                _x2New = eq.X2;
                _compressedHeightNotCracked = eq.X2 - eq.X1;

                if (j > 1)
                {
                    // Because of the swap below, x2 holds the previous x1New and x1 holds the
                    // previous x2New. With k > 0 the lower edge x1 moves, so it is compared with
                    // its last value. Otherwise the upper edge x2 is compared.
                    aux = slope > 0 ? Math.Abs(_x1New.Meters - x2.Meters) > _tolX.Meters : Math.Abs(_x2New.Meters - x1.Meters) > _tolX.Meters;
                }

                // The names are swapped on purpose; the comparison above relies on this crossing.
                x2 = _x1New;
                x1 = _x2New;
            } while (j < jmax && aux);

            var results = new SectionCheckResultsSlsFlexural
            {
                ConcreteBottomStress = concreteBottomStress,
                ConcreteTopStress = concreteTopStress,
                SlopeStressDiagram = slope,
                SteelBottomStress = _asBottom.SquareCentimeters == 0
                    ? Pressure.Zero
                    : Pressure.FromMegapascals(_steelDesign.AlphaE * (sigmaSb.Megapascals + slope * _zBottom.Meters)),
                SteelTopStress = _asTop.SquareCentimeters == 0
                    ? Pressure.Zero
                    : Pressure.FromMegapascals(_steelDesign.AlphaE * (sigmaSb.Megapascals + slope * _zTop.Meters)),
                CompressedHeightNotCracked = _compressedHeightNotCracked,
                TractionHeight = _rectangularSection.Thickness - _compressedHeightNotCracked,
                NeutralAxisPosition = x2.Meters != 0 ? _x1New : _x2New,
                U = eq.U,
                W = eq.W,
                T= eq.T
            };

            // For positive bending, SigmaS1 is the bottom bar stress and SigmaC is the top
            // concrete stress; negative bending swaps both. All three are magnitudes.
            results.SigmaS1 = Pressure.FromMegapascals(Math.Abs((bendingSign == EnumBendingSign.Positive
                ? results.SteelBottomStress
                : results.SteelTopStress).Megapascals));
            results.SigmaS2 = Pressure.FromMegapascals(Math.Abs((bendingSign == EnumBendingSign.Positive
                ? results.SteelTopStress
                : results.SteelBottomStress).Megapascals));
            results.SigmaC = Pressure.FromMegapascals(Math.Abs((bendingSign == EnumBendingSign.Positive
                ? results.ConcreteTopStress
                : results.ConcreteBottomStress).Megapascals));

            results.BendingStatus = GetSlsBendingStatus(results);

            return results;
        }

        /// <summary>
        /// Classifies by the signs of the two bar stresses, tried in order; the first matching case
        /// wins.
        /// </summary>
        private EnumCompoundBendingStatus GetSlsBendingStatus(ISectionCheckResultsSlsFlexural c)
        {
            // Equal bar stresses with zero bottom concrete stress return None before the sign
            // cases are tried.
            if (Math.Abs(c.SteelBottomStress.Megapascals - c.SteelTopStress.Megapascals) < Constants.ToleranceDouble)
            {
                if (c.ConcreteBottomStress.Megapascals == 0)
                {
                    return EnumCompoundBendingStatus.None;
                }
            }
            //1
            if (c.SteelTopStress.Megapascals > 0)
            {
                // Top bars positive and bottom bars negative.
                if (c.SteelBottomStress.Megapascals < 0)
                {
                    return EnumCompoundBendingStatus.FlexionWithTensionInBottom;
                }
            }
            //2
            if (c.SteelTopStress.Megapascals < 0)
            {
                // The mirror case: top bars negative and bottom bars positive.
                if (c.SteelBottomStress.Megapascals > 0)
                {
                    return EnumCompoundBendingStatus.FlexionWithTensionInTop;
                }
            }
            //3
            if (c.SteelTopStress.Megapascals > 0)
            {
                if (c.SteelBottomStress.Megapascals > 0)
                {
                    // Both positive with the top larger, for example top 4 MPa and bottom 1 MPa.
                    if (c.SteelBottomStress.Megapascals < c.SteelTopStress.Megapascals)
                    {
                        return EnumCompoundBendingStatus.WithPartialCompressionInTop;
                    }
                }
            }
            //4
            if (c.SteelTopStress.Megapascals > 0)
            {
                if (c.SteelBottomStress.Megapascals > 0)
                {
                    if (c.SteelTopStress.Megapascals < c.SteelBottomStress.Megapascals)
                    {
                        return EnumCompoundBendingStatus.WithPartialCompressionInBottom;
                    }
                }
            }

            // Any remaining combination, such as both negative or an exact zero, falls through to
            // None.
            return EnumCompoundBendingStatus.None;
        }

        private Length CalculateZBottom()
        {
            // Bottom steel height equals its cover distance, since z starts at the bottom fibre.
            return _designParameters.SteelPositionModule1.Dbottom;
        }

        private Length CalculateZTop()
        {
            // Top steel height is the thickness minus the top distance, for example 0.30 − 0.04 =
            // 0.26 m.
            return _rectangularSection.Thickness - _designParameters.SteelPositionModule1.Dtop;
        }

        private double CalculateMa()
        {
            // Together with Ia, this feeds the homogenized first moment mr in the equilibrium
            // service.
            return _steelDesign.AlphaE * (_asBottom.SquareMeters * _zBottom.Meters +
                                          _asTop.SquareMeters * _zTop.Meters);
        }

        private double CalculateIa()
        {
            return _steelDesign.AlphaE * (_asBottom.SquareMeters * Math.Pow(_zBottom.Meters, 2) +
                                          _asTop.SquareMeters * Math.Pow(_zTop.Meters, 2));
        }

        /// <summary>
        /// AlphaE converts steel area into equivalent concrete area.
        /// </summary>
        private Area CalculateSa()
        {
            return _steelDesign.AlphaE * (_asBottom + _asTop);
        }

        private Torque CalculateSlsM(EnumBendingSign bendingSign)
        {
            // Moves the moment from mid-depth to the bottom fibre: M = 0.05 MNm with N = 0.2 MN
            // and h = 0.3 m gives 0.05 + 0.2·0.15 = 0.08 MNm.
            var result = Torque.FromMeganewtonMeters((bendingSign == EnumBendingSign.Positive
                ? _designParameters.LoadSection.Sls.MPos.MeganewtonMeters
                : _designParameters.LoadSection.Sls.MNeg.MeganewtonMeters) +
                                                     _n.Meganewtons * _rectangularSection.Thickness.Meters / 2);
            return result;
        }

        private Force CalculateSlsN()
        {
            return _designParameters.LoadSection.Sls.N;
        }
    }
}
