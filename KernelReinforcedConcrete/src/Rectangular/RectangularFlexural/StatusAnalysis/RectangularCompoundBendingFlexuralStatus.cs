/*
 * Derives, for one face and one load combination, the axial load, the moment about the centroid,
 * the moment carried over to the tension steel and the two matching eccentricities, then uses
 * those per-face results to fill four status properties. RectangularCompoundBendingFlexuralStatus
 * builds a fresh RectangularCompoundBendingFlexuralStatusAnalysis for each requested face and
 * combination. That analysis in turn runs the one-side calculator below for both faces.
 * GenerateAnalysisAndStatus must run before the status properties mean anything; until then they
 * read ReinforcementNoNeeded and the analysis properties are null.
 */
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Results.Design.Shared;
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;
using UnitsNet;
using static ScageBusinessLibrary.Loads.EnumBendingSign;
using static ScageBusinessLibrary.Shared.EnumSlsUls;
using static ScageBusinessLibrary.Wall.EnumCompoundBendingStatus;

namespace KernelReinforcedConcrete.Rectangular.RectangularFlexural.StatusAnalysis
{
    /// <summary>
    /// Holds only its constructor inputs; each GetResults call builds a new results object and also
    /// stores it in Results.
    /// </summary>
    public class RectangularCompoundBendingStatusAnalysisOnOneSide
	{
        private readonly EnumBendingSign _bendingSign;
        private readonly EnumSlsUls _combination;
        private readonly IRectangularDesignParameters _designParameters;
        private readonly IRectangularSectionGeometry _rectangularSection;

        public RectangularCompoundBendingStatusAnalysisOnOneSide(EnumBendingSign bendingSign, EnumSlsUls combination, IRectangularDesignParameters designParameters, IRectangularSectionGeometry rectangularSectionGeometry)
        {
            _bendingSign = bendingSign;
            _combination = combination;
            _designParameters = designParameters;
            _rectangularSection = rectangularSectionGeometry;
        }
        /// <summary>
        /// Null until GetResults has run once; each later call replaces it.
        /// </summary>
        public IRectangularCompoundBendingStatusAnalysisResults Results { get; internal set; }

        public IRectangularCompoundBendingStatusAnalysisResults GetResults()
        {
            var results = new RectangularCompoundBendingStatusAnalysisResults();
            // A Uls combination reads the ULS axial load and any other value reads the SLS one.
            results.AxialLoad = _combination == Uls ? _designParameters.LoadSection.Uls.N : _designParameters.LoadSection.Sls.N;
            results.BendingFromCentreOfGravity = GetBendingFromCentreOfGravity(_bendingSign, _combination);
            // Both eccentricities divide by the same axial load, so a zero load gives zero for
            // both.
            results.EccentricityFromCentreOfGravity = GetEccentricity(results.BendingFromCentreOfGravity, results.AxialLoad);
            // Built on the centroid moment from the line above, so that value must be set first.
            results.BendingFromTensionSteel = GetBendingFromTensionSteel(_bendingSign, results.BendingFromCentreOfGravity, results.AxialLoad);
            results.EccentricityFromTensionSteel = GetEccentricity(results.BendingFromTensionSteel, results.AxialLoad);
            Results = results;
            return Results;
        }

        private Torque GetBendingFromCentreOfGravity(EnumBendingSign bendingSign, EnumSlsUls combination)
        {
            // A Positive sign reads MPos and any other sign reads MNeg, each taken from the SLS or
            // ULS section loads.
            return bendingSign == Positive ? (combination == Sls ? _designParameters.LoadSection.Sls.MPos : _designParameters.LoadSection.Uls.MPos) : (combination == Sls ? _designParameters.LoadSection.Sls.MNeg : _designParameters.LoadSection.Uls.MNeg);
        }

        private Length GetEccentricity(Torque bending, Force axialLoad)
        {
            // Tests for exactly zero kilonewtons so the Torque over Force division, which yields a
            // Length, never has a zero divisor; for example 0.02 MN·m over 0.5 MN gives 0.04 m.
            return axialLoad.Kilonewtons == 0 ? Length.Zero : bending / axialLoad;
        }

        private Torque GetBendingFromTensionSteel(EnumBendingSign bendingSign, Torque bendingFromCentreOfGravity, Force axialLoad)
        {
            // The lever arm from the centroid to the tension steel is h/2 minus Dbottom for
            // positive bending and the negated h/2 minus Dtop for negative bending, so the
            // transfer term changes sign with the face.
            var distance = bendingSign == Positive ? (_rectangularSection.Thickness / 2) - _designParameters.SteelPositionModule1.Dbottom : -((_rectangularSection.Thickness / 2) - _designParameters.SteelPositionModule1.Dtop);
            // Adds N times that arm, in MN and metres; with thickness 0.30 m, Dbottom 0.05 m, M
            // 0.02 MN·m and N 0.5 MN, the arm is 0.10 m and the result is 0.02 + 0.10 × 0.5 = 0.07
            // MN·m.
            return Torque.FromMeganewtonMeters(bendingFromCentreOfGravity.MeganewtonMeters + distance.Meters * axialLoad.Meganewtons);
        }
    }

	/// <summary>
	/// Classes each requested face under ULS and SLS; faces not requested keep
	/// ReinforcementNoNeeded.
	/// </summary>
	public class RectangularCompoundBendingFlexuralStatus : IRectangularCompoundBendingFlexuralStatus
	{
		/// <summary>
		/// Both the ULS and the SLS concrete designs are passed to every analysis, which reads the
		/// one matching the combination.
		/// </summary>
		private readonly IRectangularDesignParameters DesignParameters;
		private readonly IRectangularSectionGeometry RectangularSection;
		private readonly IConcreteDesign ConcreteDesignUls;
		private readonly IConcreteDesign ConcreteDesignSls;
		/// <summary>
		/// Decides which of the two blocks in GenerateAnalysisAndStatus run.
		/// </summary>
		private readonly EnumCalculationSide CalculationSide;

        public EnumCompoundBendingStatus UlsFlexuralStatusPositive { get; private set; } = ReinforcementNoNeeded;
        public EnumCompoundBendingStatus SlsFlexuralStatusPositive { get; private set; } = ReinforcementNoNeeded;
        public EnumCompoundBendingStatus UlsFlexuralStatusNegative { get; private set; } = ReinforcementNoNeeded;
        public EnumCompoundBendingStatus SlsFlexuralStatusNegative { get; private set; } = ReinforcementNoNeeded;

        public RectangularCompoundBendingFlexuralStatus(IRectangularDesignParameters designParameters, IRectangularSectionGeometry rectangularSection, IConcreteDesign concreteDesignUls, IConcreteDesign concreteDesignSls, EnumCalculationSide calculationSide)
        {
            DesignParameters = designParameters;
            RectangularSection = rectangularSection;
            ConcreteDesignUls = concreteDesignUls;
            ConcreteDesignSls = concreteDesignSls;
            CalculationSide = calculationSide;
        }

        /// <summary>
        /// Each analysis is kept so callers can read its intermediate values; faces that were not
        /// run leave these properties null.
        /// </summary>
        public RectangularCompoundBendingFlexuralStatusAnalysis UlsPositiveStatusAnalysis { get; internal set; }
        public RectangularCompoundBendingFlexuralStatusAnalysis SlsPositiveStatusAnalysis { get; internal set; }
        public RectangularCompoundBendingFlexuralStatusAnalysis UlsNegativeStatusAnalysis { get; internal set; }
        public RectangularCompoundBendingFlexuralStatusAnalysis SlsNegativeStatusAnalysis { get; internal set; }
        public void GenerateAnalysisAndStatus()
        {
            // PositiveAndNegative runs the positive and the negative block; Positive or Negative runs only
            // the matching one.
            if (CalculationSide == EnumCalculationSide.Positive || CalculationSide == EnumCalculationSide.PositiveAndNegative)
            {
                // Each face and combination needs its own analysis object, because
                // GetCompoundBendingStatus stores the axial load, moments and eccentricities of
                // its last call in properties. Reusing one instance would overwrite the ULS values
                // with the SLS ones.
                UlsPositiveStatusAnalysis = new RectangularCompoundBendingFlexuralStatusAnalysis(DesignParameters, RectangularSection, ConcreteDesignUls, ConcreteDesignSls);
                UlsFlexuralStatusPositive = UlsPositiveStatusAnalysis.GetCompoundBendingStatus(Positive, Uls);
                SlsPositiveStatusAnalysis = new RectangularCompoundBendingFlexuralStatusAnalysis(DesignParameters, RectangularSection, ConcreteDesignUls, ConcreteDesignSls);
                SlsFlexuralStatusPositive = SlsPositiveStatusAnalysis.GetCompoundBendingStatus(Positive, Sls);
            }
            if (CalculationSide == EnumCalculationSide.Negative || CalculationSide == EnumCalculationSide.PositiveAndNegative)
            {
                UlsNegativeStatusAnalysis = new RectangularCompoundBendingFlexuralStatusAnalysis(DesignParameters, RectangularSection, ConcreteDesignUls, ConcreteDesignSls);
                UlsFlexuralStatusNegative = UlsNegativeStatusAnalysis.GetCompoundBendingStatus(Negative, Uls);
                SlsNegativeStatusAnalysis = new RectangularCompoundBendingFlexuralStatusAnalysis(DesignParameters, RectangularSection, ConcreteDesignUls, ConcreteDesignSls);
                SlsFlexuralStatusNegative = SlsNegativeStatusAnalysis.GetCompoundBendingStatus(Negative, Sls);
            }
        }
    }
}
