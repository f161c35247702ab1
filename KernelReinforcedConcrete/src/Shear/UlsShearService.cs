/*
 * Checks a rectangular section in shear at ULS and sizes the transverse steel. Calculate fills
 * every result property in a fixed order, because each Calculate method reads properties set
 * earlier; for example, VRdc1 needs Rho1, CRdc, K and SigmaCp. GetResults then copies those
 * properties into a SectionDesignResultsUlsShear. Lengths enter the formulas in metres and
 * stresses in MPa, so forces come out in MN.
 */
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Uls;
using ScageBusinessLibrary.Results.Design.Uls.Shear;
using ScageBusinessLibrary.Wall;
using System;

namespace KernelReinforcedConcrete.Shear
{
    public class UlsShearService
    {
        public UnitsNet.Force Ved { get; internal set; }

        /// <summary>
        /// The ULS shear is taken as an absolute value, so the sign of V never changes the design.
        /// </summary>
        public UnitsNet.Force CalculateVed() => UnitsNet.Force.FromKilonewtons(Math.Abs(_designParameters.LoadSection.Uls.V.Kilonewtons));

        public UnitsNet.Area Asl { get; internal set; }

        /// <summary>
        /// Reports whatever the properties hold; before Calculate runs they are still at their
        /// default values.
        /// </summary>
        public SectionDesignResultsUlsShear GetResults() =>
            new SectionDesignResultsUlsShear
            {
                Alpha = Alpha,
                AlphaCw = AlphaCw,
                Asl = Asl,
                Astrans = Astrans,
                AstransMin = AstransMin,
                AsTransPerMeter = AsTransPerMeter,
                CRdc = CRdc,
                K = K,
                K1 = K1,
                Rho1 = Rho1,
                SigmaCp = SigmaCp,
                SteelTransNeeded = SteelTransNeeded,
                V1 = V1,
                Ved = Ved,
                VedGreatherThanVRdc = VedGreatherThanVRdc,
                Vmin = Vmin,
                VRdc = VRdc,
                VRdc1 = VRdc1,
                VRdc2 = VRdc2,
                VRdMax = VRdMax,
                VRds = VRds
            };

        /// <summary>
        /// Reordering these steps makes later formulas read zero defaults. VRdc must precede
        /// SteelTransNeeded, and V1, Alpha and AlphaCw must precede VRdMax.
        /// </summary>
        public void Calculate()
        {
            Ved = CalculateVed();
            Rho1 = CalculateRho1();
            CRdc = CalculateCRdc();
            K = CalculateK();
            SigmaCp = CalculateSigmaCp();
            Vmin = CalculateVmin();
            VRdc1 = CalculateVRdc1();
            VRdc2 = CalculateVRdc2();
            VRdc = CalculateVRdc();
            SteelTransNeeded = CalculateSteelTransNeeded();
            V1 = CalculateV1();
            Alpha = CalculateAlpha();
            AlphaCw = CalculateAlphaCw();
            VRdMax = CalculateVRdMax();
            VedGreatherThanVRdc = CalculateVedGreatherThanVRdc();
            AstransMin = CalculateAstransMin();
            AsTransPerMeter = CalculateAsTransPerMeter();
            VRds = CalculateVRds();
        }

        public double CRdc { get; internal set; }
        /// <summary>
        /// With a concrete partial factor of 1.5 this gives 0.18 / 1.5 = 0.12.
        /// </summary>
        public double CalculateCRdc() => 0.18 / _concreteDesignUls.GetGammaC(_designParameters.UlsSituation);

        public double Rho1 { get; internal set; }

        /// <summary>
        /// Divides the longitudinal area by width times effective depth. For example, 0.001 m² over
        /// 1 m by 0.45 m gives about 0.00222.
        /// </summary>
        public double CalculateRho1() => Asl.SquareMeters / _rectangularSectionGeometry.Width.Meters / _bottomSteelPositionFromTop.Meters;

        public double K { get; internal set; }

        /// <summary>
        /// Depth is in metres. A depth of 0.45 m gives 1 + √0.444 ≈ 1.667, while 0.15 m would give
        /// 2.155 and is capped at 2.
        /// </summary>
        public double CalculateK() => Math.Min(2, 1 + Math.Sqrt(0.2 / _bottomSteelPositionFromTop.Meters));

        public UnitsNet.Pressure SigmaCp { get; internal set; }

        /// <summary>
        /// Dividing the axial force in MN by the gross area in m² gives MPa; the sign follows N as
        /// given.
        /// </summary>
        public UnitsNet.Pressure CalculateSigmaCp() => UnitsNet.Pressure.FromMegapascals(_designParameters.LoadSection.Uls.N.Meganewtons / _rectangularSectionGeometry.Width.Meters / _rectangularSectionGeometry.Thickness.Meters);

        public double Vmin { get; internal set; }

        /// <summary>
        /// With γc 1.5, K 1.667 and fck 30 MPa: 0.0353 · 2.152 · 5.477 ≈ 0.417 MPa.
        /// </summary>
        public double CalculateVmin() => 0.053 / _concreteDesignUls.GetGammaC(_designParameters.UlsSituation) * Math.Pow(K, 1.5) * Math.Sqrt(_concreteDesignUls.FckStar.Megapascals);

        public double K1 => 0.15;

        public UnitsNet.Force VRdc1 { get; internal set; }

        /// <summary>
        /// The term 100·Rho1·fck is raised to one third, the axial term K1·SigmaCp is added, and
        /// the stress is multiplied by width and depth to give a force in MN.
        /// </summary>
        public UnitsNet.Force CalculateVRdc1() => UnitsNet.Force.FromMeganewtons((CRdc * K * Math.Pow(100 * Rho1 * _concreteDesignUls.FckStar.Megapascals, 1.0 / 3) + K1 * SigmaCp.Megapascals) * _rectangularSectionGeometry.Width.Meters * _bottomSteelPositionFromTop.Meters);

        public UnitsNet.Force VRdc2 { get; internal set; }

        /// <summary>
        /// Lower-bound resistance from Vmin; VRdc then keeps the larger of this and VRdc1.
        /// </summary>
        public UnitsNet.Force CalculateVRdc2() => UnitsNet.Force.FromMeganewtons((Vmin + K1 * SigmaCp.Megapascals) * _rectangularSectionGeometry.Width.Meters * _bottomSteelPositionFromTop.Meters);

        public UnitsNet.Force VRdc { get; internal set; }

        public UnitsNet.Force CalculateVRdc() => UnitsNet.Force.FromMeganewtons(Math.Max(VRdc1.Meganewtons, VRdc2.Meganewtons));

        public UnitsNet.Force VRds { get; internal set; }

        /// <summary>
        /// The depth here is thickness minus the bottom steel position, not the constructor's
        /// depth. MN per square metre equals MPa, so the product is in MN.
        /// </summary>
        public UnitsNet.Force CalculateVRds() =>
            UnitsNet.Force.FromMeganewtons(
                _designParameters.PracticalSteelSectionsSet.AsTrans.Section.SquareMeters * 0.9 *
                (_rectangularSectionGeometry.Thickness - _designParameters.SteelPositionModule1.Dbottom).Meters *
                _steelDesign.Fyd.MeganewtonsPerSquareMeter * _concreteDesignUls.CotgTheta);

        public bool SteelTransNeeded { get; internal set; }

        /// <summary>
        /// Equality counts as needing transverse steel.
        /// </summary>
        public bool CalculateSteelTransNeeded() => Math.Abs(Ved.Meganewtons) >= VRdc.Meganewtons;

        public double V1 { get; internal set; }

        /// <summary>
        /// For fck 30 MPa: 0.6 · (1 − 30/250) = 0.528.
        /// </summary>
        public double CalculateV1() => 0.6 * (1 - _concreteDesignUls.FckStar.Megapascals / 250);

        public UnitsNet.Angle Alpha { get; internal set; }

        /// <summary>
        /// Fixed at a right angle, so 1/tan(Alpha) is practically zero and sin(Alpha) is one in the
        /// formulas below.
        /// </summary>
        public UnitsNet.Angle CalculateAlpha() => UnitsNet.Angle.FromRadians(Math.PI / 2);

        public double AlphaCw { get; internal set; }

        /// <summary>
        /// Three bands of SigmaCp relative to fcd. For example, with fcd 20 MPa and SigmaCp 3 MPa
        /// (below 5 MPa), this gives 1 + 3/20 = 1.15; from 5 to below 10 MPa it gives 1.25; at 10
        /// MPa or more it gives 2.5 · (1 − σ/fcd).
        /// </summary>
        public double CalculateAlphaCw() => (SigmaCp.Megapascals < 0.25 * _concreteDesignUls.GetFcd(_designParameters.UlsSituation).Megapascals) ?
            1 + SigmaCp.Megapascals / _concreteDesignUls.GetFcd(_designParameters.UlsSituation).Megapascals :
            (SigmaCp.Megapascals < 0.5 * _concreteDesignUls.GetFcd(_designParameters.UlsSituation).Megapascals) ? 1.25 :
            2.5 * (1 - SigmaCp.Megapascals / _concreteDesignUls.GetFcd(_designParameters.UlsSituation).Megapascals);

        public UnitsNet.Force VRdMax { get; internal set; }

        /// <summary>
        /// With Alpha at 90°, the angle factor reduces to cotθ / (1 + cot²θ), which is 0.5 for cotθ
        /// = 1.
        /// </summary>
        public UnitsNet.Force CalculateVRdMax() => UnitsNet.Force.FromMeganewtons(
            AlphaCw * _rectangularSectionGeometry.Width.Meters * 0.9 * _bottomSteelPositionFromTop.Meters *
            V1 * _concreteDesignUls.GetFcd(_designParameters.UlsSituation).Megapascals * (_concreteDesignUls.CotgTheta + 1.0 / Math.Tan(Alpha.Radians)) /
            (1 + Math.Pow(_concreteDesignUls.CotgTheta, 2)));

        public bool VedGreatherThanVRdc { get; internal set; }

        /// <summary>
        /// True when |Ved| is at least VRdMax.
        /// </summary>
        public bool CalculateVedGreatherThanVRdc()
        => Math.Abs(Ved.Meganewtons) >= VRdMax.Meganewtons;

        public UnitsNet.Area AstransMin { get; internal set; }

        /// <summary>
        /// For fck 25 MPa, fyk 500 MPa and a 1 m width: 0.08 · 5 / 500 · 1 = 0.0008 m².
        /// </summary>
        public UnitsNet.Area CalculateAstransMin() => UnitsNet.Area.FromSquareMeters(0.08 * Math.Sqrt(_concreteDesignUls.FckStar.Megapascals) / _steelDesign.Fyk.Megapascals * _rectangularSectionGeometry.Width.Meters);

        public UnitsNet.Area AsTransPerMeter { get; internal set; }

        /// <summary>
        /// Astrans is the same value as AsTransPerMeter under another name.
        /// </summary>
        public UnitsNet.Area Astrans => AsTransPerMeter;

        /// <summary>
        /// With Alpha at 90° this is Ved / (0.9 · d · fyd · cotθ). For example, 0.3 MN / (0.9 ·
        /// 0.45 · 391.3 · 1) ≈ 0.00189 m².
        /// </summary>
        public UnitsNet.Area CalculateAsTransPerMeter() => UnitsNet.Area.FromSquareMeters(Ved.Meganewtons / (
                    0.9 * _bottomSteelPositionFromTop.Meters * _steelDesign.Fyd.Megapascals *
                    (_concreteDesignUls.CotgTheta + 1 / Math.Tan(Alpha.Radians)) * Math.Sin(Alpha.Radians)));

        #region Private
        private readonly UnitsNet.Length _bottomSteelPositionFromTop;
        private readonly IRectangularDesignParameters _designParameters;
        private readonly ScageBusinessLibrary.CalcParameters.IRectangularSectionGeometry _rectangularSectionGeometry;
        private readonly ISteelDesign _steelDesign;
        private readonly IConcreteDesign _concreteDesignUls;

        public UlsShearService(UnitsNet.Area asl, UnitsNet.Length bottomSteelPositionFromTop, IRectangularDesignParameters designParameters, ScageBusinessLibrary.CalcParameters.IRectangularSectionGeometry rectangularSectionGeometry, ISteelDesign steelDesign, IConcreteDesign concreteDesignUls)
        {
            Asl = asl;
            _bottomSteelPositionFromTop = bottomSteelPositionFromTop;
            _designParameters = designParameters;
            _rectangularSectionGeometry = rectangularSectionGeometry;
            _steelDesign = steelDesign;
            _concreteDesignUls = concreteDesignUls;
        }

        #endregion
    }
}
