using System;
using System.Linq;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results.Design;
using ScageBusinessLibrary.Results.Design.Sls.Flexural.SimpleBending;
using ScageBusinessLibrary.Results.Design.Uls.Flexural.MuAnalysis;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;
using Pressure = UnitsNet.Pressure;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.SimpleBending
{
    /// <summary>
    /// Calculates the allowable stress analysis (SLS) of a rectangular section in simple bending
    /// </summary>
    public class RectangulareSlsDesignSimpleBendingService
    {
        private readonly IRectangularDesignParameters _designParameters;
        private readonly Pressure _steelSlsStressS1;
        private readonly Pressure _steelSlsStressS2;
        private readonly IRectangularSectionGeometry _rectangularSectionGeometry;
        private readonly ISteelDesign _steelDesign;
        private readonly IConcreteDesign _concreteDesignSls;
        private bool _steelStressLimited;
        private readonly IGeometryAnalysis _geometryAnalysis;

        /// <summary>
        /// Constructor of the SLS simple bending design class
        /// </summary>
        public RectangulareSlsDesignSimpleBendingService(IRectangularDesignParameters designParameters, IRectangularSectionGeometry rectangularSectionGeometry, ISteelDesign steelDesign, EnumBendingSign bendingSign, IConcreteDesign concreteDesignSls, bool steelStressLimited, IGeometryAnalysis geometryAnalysis)
        {
            _bendingSign = bendingSign;
            _designParameters = designParameters;
            // S1 is the tension layer: Left stress under positive bending and Right stress under
            // negative bending, with S2 the opposite layer.
            _steelSlsStressS1 = _bendingSign == EnumBendingSign.Positive ? _designParameters.SlsSigmaLeft : _designParameters.SlsSigmaRight;
            _steelSlsStressS2 = _bendingSign == EnumBendingSign.Positive ? _designParameters.SlsSigmaRight : _designParameters.SlsSigmaLeft;
            _rectangularSectionGeometry = rectangularSectionGeometry;
            _steelDesign = steelDesign;
            _concreteDesignSls = concreteDesignSls;
            _steelStressLimited = steelStressLimited;
            _geometryAnalysis = geometryAnalysis;
        }

        #region Properties

        /// <summary>
        /// Sign of the bending
        /// Negative for negative bending effect
        /// Positive for positive bending effect
        /// </summary>
        private EnumBendingSign _bendingSign { get; set; }

        #endregion

        public SectionDesignResultsSlsFlexural GetResults()
        {
            return new SectionDesignResultsSlsFlexural
            {
                LoadsSection = new LoadsSection(_designParameters.LoadSection),
                AlphaE = _steelDesign.AlphaE,
                AlphaS = AlphaS,
                AlphaSLimite = AlphaSLimite,
                As2Needed = As2Needed,
                AsTraction = AsTraction,
                AsCompression = AsCompression,
                AsBottom = AsBottom,
                AsTop = AsTop,
                Mrc = Mrc,
                MuCs = MuCs,
                SigmaConcreteMax = SigmaC,
                SigmaS1 = SigmaS1,
                SigmaS2 = SigmaS2,
                SigmaSteelTop = SigmaSteelTop,
                Zc = Zc,
                X = X
            };
        }

        #region Step 0 - Driving bending :MsCommentaire

        /// <summary>
        /// Driving bending for sls
        /// </summary>
        /// <returns></returns>
        private Torque _slsDrivingBending { get; set; }

        private Torque GetSlsDrivingBending()
        {
            // MNeg is negated so the driving bending is positive for either sign, provided MNeg is
            // stored as a negative value.
            return _bendingSign == EnumBendingSign.Positive ? _designParameters.LoadSection.Sls.MPos : -_designParameters.LoadSection.Sls.MNeg;
        }

        #endregion Step 0 - Driving bending :MsCommentaire

        #region Step 1#3 - Limit bending and alpha :MsCommentaire

        /// <summary>
        /// Position of the bottom steel from the top of the wall
        /// </summary>
        private Length _dBottomFromTop { get; set; }

        /// <summary>
        /// Under negative bending the section is mirrored: the effective depth is measured from the
        /// bottom face to the top steel, and the cover is swapped in GetDTop.
        /// </summary>
        private Length GetDBottomFromTop()
        {
            return _bendingSign == EnumBendingSign.Positive
                ? _geometryAnalysis.BottomSteelPositionFromTop
                : _rectangularSectionGeometry.Thickness - _designParameters.SteelPositionModule1.Dtop;
        }

        /// <summary>
        /// Position of the top steel form the top of the wall
        /// </summary>
        private Length _dTop { get; set; }

        private Length GetDTop()
        {
            return _bendingSign == EnumBendingSign.Positive
                ? _designParameters.SteelPositionModule1.Dtop
                : _rectangularSectionGeometry.Thickness - _geometryAnalysis.BottomSteelPositionFromTop;
        }

        /// <summary>
        /// The order matters: each step reads properties set by the steps before it. For example,
        /// MuCs needs LimitedStress, which needs Mrc, which needs AlphaSLimite.
        /// </summary>
        public void Calculate()
        {
            _slsDrivingBending = GetSlsDrivingBending();
            _dBottomFromTop = GetDBottomFromTop();
            _dTop = GetDTop();
            AlphaSLimite = CalculateAlphaSLimite();
            Mrc = CalculateMrc();
            LimitedStress = DefineLimitedStress();
            MuCs = CalculateMuCs();
            As2Needed = GetAs2Needed();
            AlphaS = CalculateAlphaS();
            SigmaS1 = CalculateSigmaS1();
            SigmaC = CalculateSigmaC();
            SigmaS2 = GetSigmaS2();
            AsCompression = CalculateAsCompression();
            Zc = CalculateZc();
            AsTraction = CalculateAsTraction();
            AsBottom = GetAsBottom();
            AsTop = GetAsTop();
            X = CalculateX();
            MuSLimite = CalculateMuSLimite();
            SigmaSteelTop = GetSigmaSteelTop();
        }

        /// <summary>
        /// d/h limite
        /// </summary>
        private double AlphaSLimite { get; set; }

        private double CalculateAlphaSLimite()
        {
            // Neutral-axis ratio at which concrete and tension steel both reach their allowable
            // stresses at the same time: αe·σc/(αe·σc+σs). For example, αe = 15, σc = 15 MPa and
            // σs = 250 MPa give 225/475 ≈ 0.474.
            return _steelDesign.AlphaE * _concreteDesignSls.SlsSigmaMaxAllowed.Megapascals / (_steelDesign.AlphaE * _concreteDesignSls.SlsSigmaMaxAllowed.Megapascals + _steelSlsStressS1.Megapascals);
        }

        #endregion Step 1#3 - Limit bending and alpha :MsCommentaire

        #region Step 2 - Mu/Alpha for sls, knowing the  area and the positions :MsCommentaire

        /// <summary>
        /// Limit bending wird single steel area
        /// </summary>
        private Torque Mrc { get; set; }

        private Torque CalculateMrc()
        {
            // This is the resisting moment with the concrete at its allowable stress and no
            // compression steel: 0.5·α(1-α/3)·b·d²·σc, in MN·m.
            return Torque.FromMeganewtonMeters(0.5 * AlphaSLimite * (1 - AlphaSLimite / 3) * _rectangularSectionGeometry.Width.Meters
              * Math.Pow(_dBottomFromTop.Meters, 2) * _concreteDesignSls.SlsSigmaMaxAllowed.Megapascals); // MRc en 'MN m'-'
        }

        public EnumSlsLimitedStress LimitedStress { get; private set; }

        private EnumSlsLimitedStress DefineLimitedStress()
        {
            // When the steel stress is limited, the steel governs unless the moment exceeds Mrc.
            // Otherwise the concrete stress always governs.
            return _steelStressLimited
                      ? (Mrc > Torque.Zero && _slsDrivingBending > Mrc ? EnumSlsLimitedStress.ConcreteLimitedStress : EnumSlsLimitedStress.SteelLimitedStress)
                      : EnumSlsLimitedStress.ConcreteLimitedStress;
        }

        /// <summary>
        /// si le m√©oment dimensionnant soull√© est plus grand que le moment de compression seulement.
        /// On detecte si on doit mettreuine poutre double
        /// </summary>
        private bool As2Needed { get; set; }

        private bool GetAs2Needed()
        {
            // Compression steel is needed only when the driving moment exceeds the
            // single-reinforcement capacity Mrc. A non-positive Mrc disables it.
            return Mrc > Torque.Zero && _slsDrivingBending > Mrc;
        }

        /// <summary>
        /// stress of the steel area for the moment limit MRc to the driving moment
        /// in 'MPa'
        /// </summary>
        private Pressure SigmaS2 { get; set; }

        private Pressure GetSigmaS2()
        {
            // The stress in the compression steel comes from the linear strain diagram at the
            // limit neutral axis, scaled by the distance DeltaPrime.
            return !As2Needed
                       ? Pressure.Zero
                       : _steelDesign.AlphaE * SigmaC * (AlphaSLimite - _geometryAnalysis.DeltaPrime) / AlphaSLimite;
        }

        /// <summary>
        /// aire d'acier de compression n√©cessaire
        /// </summary>
        public Area AsCompression { get; set; }

        private Area CalculateAsCompression()
        {
            // This divides by SigmaS2, so a stress within tolerance of zero yields no compression
            // area. The excess moment over Mrc is carried by a couple over the lever arm d - d'.
            return As2Needed && SigmaS2.Megapascals > Constants.ToleranceDouble
                      ? Area.FromSquareMeters((_slsDrivingBending.MeganewtonMeters - Mrc.MeganewtonMeters) / (_dBottomFromTop.Meters - _dTop.Meters) / SigmaS2.Megapascals)
                      : Area.Zero;
        }

        /// <summary>
        /// Force dimentionnante ULS divis√© par largeur de bande, hauteur efficace au carr√© et contrainte de l'acier tendu
        /// </summary>
        private double MuCs { get; set; }

        private double CalculateMuCs()
        {
            // The moment is normalised by b·d² and by the stress of whichever material governs.
            return LimitedStress == EnumSlsLimitedStress.SteelLimitedStress
                ? _slsDrivingBending.MeganewtonMeters / _rectangularSectionGeometry.Width.Meters / Math.Pow(_dBottomFromTop.Meters, 2) / _steelSlsStressS1.Megapascals
                : _slsDrivingBending.MeganewtonMeters / _rectangularSectionGeometry.Width.Meters / Math.Pow(_dBottomFromTop.Meters, 2) / _concreteDesignSls.SlsSigmaMaxAllowed.Megapascals;
        }

        /// <summary>
        /// Calculate the AlphaS to use either by the steel extreme fiber value or by concrete
        /// </summary>
        private double AlphaS { get; set; }

        private double CalculateAlphaS()
        {
            // With the concrete governing, the rectangular-parabola closed form is used. At MuCs ≥
            // 0.375 the square-root term would go negative, so the result is capped at 1.
            return LimitedStress == EnumSlsLimitedStress.SteelLimitedStress
                ? FindAlphaS(_steelDesign.AlphaE, MuCs, AlphaSLimite)
                : (MuCs < 0.375 ? 1.5 * (1 - Math.Pow(1 - 8d / 3 * MuCs, 0.5)) : 1);
        }

        /// <summary>
        /// Search for the value of AlphaS for MuS and alphe
        /// </summary>
        /// <param name="alphaE"></param>
        /// <param name="muS"></param>
        /// <param name="alphaLimite"></param>
        /// <returns></returns>
        private static double FindAlphaS(double alphaE, double muS, double alphaLimite)
        {
            const double tolerance = 0.001;
            // Marches alpha upward in 0.01 steps while the cubic is positive. On a sign change it
            // halves the step and backs off. The loop stops after 100 iterations, and the result
            // is capped at alphaLimite.
            double alpha = 0;
            var step = 0.01;
            var count = 0;
            const int countOut = 100;
            double valEqui;
            do
            {
                count++;
                valEqui = Equation_AlphaS(alpha, alphaE, muS);
                if (Math.Abs(valEqui) < tolerance)
                {
                    return Math.Min(alpha, alphaLimite);
                }

                if (valEqui > 0)
                {
                    alpha += step;
                }
                else if (Math.Abs(valEqui) > tolerance)
                {
                    step /= 2;
                    alpha -= step;
                }
                else
                {
                    return Math.Min(alpha, alphaLimite);
                }
            } while (Math.Abs(valEqui) > tolerance && count < countOut);

            return Math.Min(alpha, alphaLimite);
        }

        private static double Equation_AlphaS(double alpha, double alphaE, double mus)
        {
            // This is the cubic α³ - 3α² - 6αe·μ·α + 6αe·μ = 0, which links the neutral-axis ratio
            // to the moment when the steel stress governs.
            const double A = 1;
            const double B = -3;
            var c = -6 * alphaE * mus;
            var d = 6 * alphaE * mus;
            return A * Math.Pow(alpha, 3) + B * Math.Pow(alpha, 2) + c * alpha + d;
        }

        /// <summary>
        /// Calculate the position of the resultat of the efforts
        /// pm36.50 eq.2.34.2
        /// </summary>
        private Length Zc { get; set; }

        private Length CalculateZc()
        {
            // The lever arm assumes a triangular concrete stress block, so the resultant sits at
            // x/3 from the top.
            return _geometryAnalysis.BottomSteelPositionFromTop * (1 - AlphaS / 3);
        }

        /// <summary>
        /// Stress of the bottom steel area
        /// </summary>
        private Pressure SigmaS1 { get; set; }

        private Pressure CalculateSigmaS1()
        {
            if (_steelStressLimited)
            {
                return _steelSlsStressS1;
            }

            // This guard prevents division by zero when AlphaS is zero.
            return AlphaS > Constants.ToleranceDouble
                ? Pressure.FromMegapascals(_steelDesign.AlphaE * _concreteDesignSls.SlsSigmaMaxAllowed.Megapascals * (1 - AlphaS) / AlphaS)
                : Pressure.Zero;
        }

        /// <summary>
        /// Traction steel needed
        /// </summary>
        public Area AsTraction { get; set; }

        private Area CalculateAsTraction()
        {
            // With compression steel, Mrc is carried on lever arm Zc. The compression force
            // As2·σs2 must also be balanced by extra tension steel at stress σs1.
            return As2Needed
                ? Area.FromSquareMeters(Mrc.MeganewtonMeters / (Zc.Meters * SigmaS1.Megapascals) + AsCompression.SquareMeters * SigmaS2.Megapascals / SigmaS1.Megapascals)
                : Area.FromSquareMeters(_slsDrivingBending.MeganewtonMeters / (Zc.Meters * SigmaS1.Megapascals));
        }

        /// <summary>
        /// Area needed in the bottom of the wall
        /// </summary>
        private Area AsBottom { get; set; }

        private Area GetAsBottom()
        {
            return _bendingSign == EnumBendingSign.Positive ? AsTraction : AsCompression;
        }

        /// <summary>
        /// Area needed in the top of the wall
        /// </summary>
        private Area AsTop { get; set; }

        private Area GetAsTop()
        {
            return _bendingSign == EnumBendingSign.Positive ? AsCompression : AsTraction;
        }

        /// <summary>
        /// Maximum stress of the concrete ogn the compression fiber
        /// </summary>
        private Pressure SigmaC { get; set; }

        private Pressure CalculateSigmaC()
        {
            return LimitedStress == EnumSlsLimitedStress.SteelLimitedStress
                ? AlphaS * SigmaS1 / (_steelDesign.AlphaE * (1 - AlphaS))
                : _concreteDesignSls.SlsSigmaMaxAllowed;
        }

        #endregion Step 2 - Mu/Alpha for sls, knowing the  area and the positions :MsCommentaire

        #region Step 4 Distances The Steels

        /// <summary>
        /// distance between the top of the wall and the neutral axis
        /// </summary>
        private Length X { get; set; }

        private Length CalculateX()
        {
            return AlphaS * _geometryAnalysis.BottomSteelPositionFromTop;
        }

        #endregion Step 4 Distances The Steels

        #region Step 5 Moment

        /// <summary>
        /// Mu limite
        /// </summary>
        private double MuSLimite { get; set; }

        private double CalculateMuSLimite()
        {
            return 0.5 * AlphaSLimite * (1 - AlphaSLimite / 3);
        }

        #endregion Step 5 Moment

        #region Step 7 steel stress

        /// <summary>
        /// stress top in the wall
        /// De l'equation Mu=(As1*Sigma_as1)*(d-d')+(As2*Sigma_As2)*(d-(d/3))
        /// on trouve As2*Sigma_As2=(Mu-(As1*Sigma_as2)*(d-d'))/(d-(d/3))
        /// que l'on simplifie egalement des deux cotes avec Mu formule final
        /// on divise par d^2 des deux cotes pour la methode des contraintes admissible
        /// Sigma_As2=(MuS-(MpS/(d^2))*(d-d')))*Es)/(As2*ds*(d-(d/3)))
        /// </summary>
        private Pressure SigmaSteelTop { get; set; }

        private Pressure GetSigmaSteelTop()
        {
            return SigmaS2;
        }

        #endregion Step 7 steel stress
    }
}
