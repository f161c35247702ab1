/*
 * Computes the crack width of one bending side from the tension steel area, steel position,
 * effective depth, neutral axis depth and steel stress. GetResults runs CalculateCrackOpening,
 * which fills the properties step by step. SrMaxCalculation sets the cover C, the K factors, the
 * effective tension area and ratio, and then the maximum crack spacing. The strain difference
 * follows, and Wk is their product. On an early exit, the returned object leaves the later values
 * at their defaults.
 */
using System;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Results.Design.Sls.Crack;
using ScageBusinessLibrary.Results.Design.Sls.Crack.Interfaces;
using ScageBusinessLibrary.Wall;
using UnitsNet;

namespace KernelReinforcedConcrete.SlsCrack
{
    public class SlsCrackSideService : ISlsCrackSideService
    {
        #region Private

        private readonly IRectangularDesignParameters _designParameters;
        private readonly ScageBusinessLibrary.CalcParameters.IRectangularSectionGeometry _rectangularSectionGeometry;
        private readonly IConcreteDesign _concreteDesignSls;
        private readonly ISteelDesign _steelDesignSls;
        private readonly IDesignParmetersForCrackAnalysis _designParmetersForCrackAnalysis;
        private readonly UnitsNet.Length _equivalentDiameter;
        private readonly UnitsNet.Length _steelPosition;
        private readonly UnitsNet.Length _d;
        private readonly UnitsNet.Length _x;
        private EnumTargetSteelSection _targetSection;
        private UnitsNet.Length _circularSectionDiameter;



        #endregion

        /// <summary>
        /// As1 becomes the tension area and SigmaS1 the steel stress; PileRadius is stored as the
        /// length that CalculateAceff halves.
        /// </summary>
        public SlsCrackSideService(IRectangularDesignParameters designParameters, ScageBusinessLibrary.CalcParameters.IRectangularSectionGeometry rectangularSectionGeometry, IConcreteDesign concreteDesignSls, ISteelDesign steelDesignSls, IDesignParmetersForCrackAnalysis designParametersForCrackAnalysis)
        {
            _designParameters = designParameters;
            _rectangularSectionGeometry = rectangularSectionGeometry;
            _concreteDesignSls = concreteDesignSls;
            _steelDesignSls = steelDesignSls;
            _designParmetersForCrackAnalysis = designParametersForCrackAnalysis;
            AsTraction = designParametersForCrackAnalysis.As1;
            _equivalentDiameter = designParametersForCrackAnalysis.EquivalentDiameter;
            _steelPosition = designParametersForCrackAnalysis.SteelPosition;
            _d = designParametersForCrackAnalysis.D;
            _x = designParametersForCrackAnalysis.X;
            SigmaS = designParametersForCrackAnalysis.SigmaS1;
            _circularSectionDiameter = designParametersForCrackAnalysis.PileRadius;
        }

        public ISlsCrackSideResults GetResults()
        {
            CalculateCrackOpening();

            return new SlsCrackSideResults
            {
                Bw = _rectangularSectionGeometry.Width,
                EquivalentBarDiameter = _equivalentDiameter,
                Aceff = Aceff,
                AsTraction = AsTraction,
                C = C,
                EpsilonSmMinusEpsilonCm = EpsilonSmMinusEpsilonCm,
                Hceff = Hceff,
                K1 = K1,
                K2 = K2,
                K3 = K3,
                K4 = K4,
                Kt = Kt,
                RhoPeff = RhoPeff,
                SrMax = SrMax,
                Wk = Wk,
                SigmaS = SigmaS,
                AlphaE = AlphaE,
                Fcteff = Fcteff
            };
        }

        public UnitsNet.Pressure SigmaS { get; private set; }

        public Length Wk { get; private set; }

        public Length SrMax { get; private set; }

        public double EpsilonSmMinusEpsilonCm { get; private set; }

        public Length C { get; private set; }

        public double K1 { get; private set; }

        public double K2 { get; private set; }

        public double K3 { get; private set; }

        public double K4 { get; private set; }

        public Area AsTraction { get; private set; }

        public Area Aceff { get; private set; }

        public Length Hceff { get; private set; }

        public double RhoPeff { get; private set; }

        public double Kt { get; private set; }

        public double AlphaE { get; private set; }

        public UnitsNet.Pressure Fcteff { get; private set; }

        public void CalculateCrackOpening()
        {
            // No tension steel means no crack, so the spacing and strain are never computed.
            if (AsTraction.SquareMeters == 0)
            {
                Wk = Length.Zero;
                return;
            }

            // SrMax must run first because it sets RhoPeff, which the strain difference divides
            // by. A side without effective tension area (RhoPeff zero) is not in tension: no crack.
            SrMax = SrMaxCalculation();
            if (RhoPeff == 0)
            {
                Wk = Length.Zero;
                return;
            }
            EpsilonSmMinusEpsilonCm = EpsilonSmMinusEpsilonCmCalculation();
            Wk = SrMax * EpsilonSmMinusEpsilonCm;
        }

        /// <summary>
        /// Takes the larger of the 0.6·σ/Es floor and the tension-stiffening term. For example, σ
        /// 250 MPa, Es 200000 MPa, Kt 0.4, fct 2.9 MPa, ρ 0.00857 and αE 6.06 give about 0.00082
        /// against a floor of 0.00075.
        /// </summary>
        private double EpsilonSmMinusEpsilonCmCalculation()
        {
            Kt = CalculateKt(_designParameters.SlsSituation);
            AlphaE = _steelDesignSls.Es / _concreteDesignSls.Ecm;
            Fcteff = _concreteDesignSls.Fctm;

            var term1 = 0.6 * SigmaS.Megapascals / _steelDesignSls.Es.Megapascals;
            var term2 = (SigmaS.Megapascals - Kt * Fcteff.Megapascals / RhoPeff * (1 + AlphaE * RhoPeff)) / _steelDesignSls.Es.Megapascals;
            return Math.Max(term1, term2);
        }

        /// <summary>
        /// Any situation other than Frequent is treated as long-term.
        /// </summary>
        private double CalculateKt(EnumSlsSituation slsSituation) => (slsSituation == EnumSlsSituation.Frequent) ? 0.6 : 0.4;

        Length SrMaxCalculation()
        {
            C = CalculateC(); //C is required to calculate K3
            K1 = CalculateK1();
            K2 = CalculateK2();
            K3 = CalculateK3();
            K4 = CalculateK4();

            Aceff = CalculateAceff();
            RhoPeff = CalculateRhoPeff();     //C & Aceff required 
            return RhoPeff == 0 ? Length.Zero : CalculateSrmax();
        }

        Length CalculateC()
        {
            // For AvailableSteelSection, a linear correlation in millimetres turns the equivalent
            // diameter into an overall diameter; otherwise the equivalent diameter is used
            // directly. For example, a 50 mm position with a 16 mm bar gives C = 42 mm.
            var equivalentDiameter = (_targetSection == EnumTargetSteelSection.AvailableSteelSection) ? GetOverallDiameterByInterpolation(_equivalentDiameter) : _equivalentDiameter;
            return _steelPosition - equivalentDiameter / 2; // assumo che sia congruente
        }

        private UnitsNet.Length GetOverallDiameterByInterpolation(UnitsNet.Length equivalentDiameter) => UnitsNet.Length.FromMillimeters(1.1883 * equivalentDiameter.Millimeters - 0.0968);

        double CalculateK1() => 0.8;     //assume good adherence

        double CalculateK2() => _designParmetersForCrackAnalysis.BendingStatus == EnumCompoundBendingStatus.FlexuralCompression ? 1 : 0.5;

        /// <summary>
        /// Above 25 mm the factor shrinks. C = 42 mm gives 3.4 · (25/42)^(2/3) ≈ 2.41, while 25 mm
        /// or less keeps 3.4.
        /// </summary>
        double CalculateK3() => C.Millimeters > 25 ? 3.4 * Math.Pow(25 / C.Millimeters, 2.0 / 3) : 3.4; //vedi eurocodice

        double CalculateK4() => 0.425; //vedi eurocodice

        /// <summary>
        /// Hceff is the smallest of three depths. For thickness 500 mm, d 450 mm and x 150 mm: 125,
        /// 116.7 and 250 mm give 116.7 mm. With a 1 m width, Aceff is then 0.1167 m².
        /// </summary>
        public Area CalculateAceff()
        {
            //Bw = L misurato tra le facce della trave
            var firstTerm = 2.5 * (_rectangularSectionGeometry.Thickness - _d);
            var secondTerm = (_rectangularSectionGeometry.Thickness - _x) / 3;
            var thirdTerm = _rectangularSectionGeometry.Thickness / 2;
            Hceff = UnitsNet.Length.FromMillimeters(Math.Min(firstTerm.Millimeters, Math.Min(secondTerm.Millimeters, thirdTerm.Millimeters)));
            // A positive half-length switches to a curved band: the radius to mid-band times Hceff
            // times the angle 2·atan((width/2)/radius) in radians, which is the arc length times
            // the band depth.
            var blockBendingSize = _circularSectionDiameter / 2;
            if (blockBendingSize.Meters > 0)
            {
                var consideredFlangeWidth = 2 * Math.Atan((_rectangularSectionGeometry.Width / 2) / (blockBendingSize - Hceff / 2));
                return (blockBendingSize - Hceff / 2) * Hceff * consideredFlangeWidth;
            }

            // Rectangular case: the band depth times the full width.
            return Hceff * _rectangularSectionGeometry.Width;

        }

        /// <summary>
        /// Zero Aceff returns zero: the side has no crack spacing and no crack.
        /// </summary>
        double CalculateRhoPeff()
        => Aceff.SquareMeters == 0 ? 0 : AsTraction / Aceff;

        /// <summary>
        /// C 42 mm, K3 2.41, K2 0.5, a 16 mm bar and ρ 0.00857 give 101 + 0.17 · 16 / 0.00857 ≈ 418
        /// mm.
        /// </summary>
        Length CalculateSrmax() => Length.FromMillimeters(K3 * C.Millimeters + K4 * K1 * K2 * _equivalentDiameter.Millimeters / RhoPeff);
    }
}
