using SydeNo.ModelUtils;
using CommonServiceLocator;
using ScageBusinessLibrary.CalcParameters;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Phasage;
using ScageBusinessLibrary.Results;
using System;
using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    /// <summary>
    /// Design Parameters of wall
    /// </summary>
    [Serializable]
    public class RectangularDesignParameters : DesignParameters, IRectangularDesignParameters
    {
        /// <summary>
        /// Constructor by default
        /// </summary>
        [Unity.InjectionConstructor]
        public RectangularDesignParameters()
        {
            // Every reference member is created here, so instances built by Unity never expose
            // null collections or positions.
            SteelPositionModule1 = new SteelPositions();
            CrackOpeningInputParameters = new CrackOpeningInputParameters();
            LoadSection = new LoadsSection();
            PracticalSteelSectionsSet = new SteelSectionsSet();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bendingMode">The bending mode</param>
        /// <param name="steelPosition">The steel positions parameters</param>
        /// <param name="ulsSituation">The ULS situation to use</param>
        /// <param name="slsSituation">The SLS situation to use</param>
        /// <param name="slsSigmaLeft">The concrete maximum stress for SLS situation - left value</param>
        /// <param name="slsSigmaRight">The concrete maximum stress for SLS situation - right value</param>
        /// <param name="crackOpeningInputParameters">The crack opening Inputs parameters</param>
        public RectangularDesignParameters(EnumBendingMode bendingMode, ISteelPositions steelPosition, EnumUlsSituation ulsSituation, EnumSlsSituation slsSituation,
            Pressure slsSigmaLeft, Pressure slsSigmaRight, ICrackOpeningInputParameters crackOpeningInputParameters)
        {
            // Only the load section and the steel sections set are created fresh here; all other
            // references are kept as passed in.
            BendingMode = bendingMode;
            SteelPositionModule1 = steelPosition;
            UlsSituation = ulsSituation;
            SlsSituation = slsSituation;
            SlsSigmaLeft = slsSigmaLeft;
            SlsSigmaRight = slsSigmaRight;
            CrackOpeningInputParameters = crackOpeningInputParameters;
            // WkMaxLeft and WkMaxRight keep their zero defaults in this constructor and in the copy
            // constructor.
            LoadSection = new LoadsSection();
            PracticalSteelSectionsSet = new SteelSectionsSet();
        }

        public RectangularDesignParameters(IRectangularDesignParameters designParameters)
        {
            BendingMode = designParameters.BendingMode;
            // The load section, the steel positions and the crack opening parameters are the
            // copy's own; the practical steel sections and the equivalent diameters stay the
            // source's instances, so a change to those is seen by both.
            LoadSection = new LoadsSection(designParameters.LoadSection);
            SteelPositionModule1 = ServiceLocator.Current.GetInstance<ISteelPositions>();
            SteelPositionModule1.Dbottom = designParameters.SteelPositionModule1.Dbottom;
            SteelPositionModule1.Dtop = designParameters.SteelPositionModule1.Dtop;
            UlsSituation = designParameters.UlsSituation;
            SlsSituation = designParameters.SlsSituation;
            SlsSigmaLeft = designParameters.SlsSigmaLeft;
            SlsSigmaRight = designParameters.SlsSigmaRight;
            CrackOpeningInputParameters = new CrackOpeningInputParameters() { CrackOpeningRequested = designParameters.CrackOpeningInputParameters.CrackOpeningRequested,
                                                                              EquivalentDiametersSet = designParameters.CrackOpeningInputParameters.EquivalentDiametersSet };
            PracticalSteelSectionsSet = designParameters.PracticalSteelSectionsSet;
        }

        /// <summary>
        /// Bending mode 
        /// </summary>
        public EnumBendingMode BendingMode { get; set; }

        /// <summary>
        /// The concrete maximum stress for SLS situation - left value
        /// </summary>
        public Pressure SlsSigmaLeft { get; set; } = Pressure.FromMegapascals(0);

        /// <summary>
        /// The concrete maximum stress for SLS situation - right value
        /// </summary>
        public Pressure SlsSigmaRight { get; set; } = Pressure.FromMegapascals(0);

        /// <summary>
        /// The crack opening Inputs parameters
        /// </summary>
        public ICrackOpeningInputParameters CrackOpeningInputParameters { get; set; }

        /// <summary>
        /// Maximum crack opening for the left part of the panel in size unknown situation
        /// </summary>
        public Length WkMaxLeft { get; set; } = Length.FromMeters(0);

        /// <summary>
        /// Maximum crack opening for the right part of the panel in size unknown situation
        /// </summary>
        public Length WkMaxRight { get; set; } = Length.FromMeters(0);

        /// <summary>
        /// The practical symmetrical section that is currently adopted per meter
        /// </summary>
        public ISteelSectionsSet PracticalSteelSectionsSet { get; set; }

        /// <summary>
        /// The loads included in force and moment resultants
        /// </summary>
        public ILoadsSection LoadSection { get; set; }

        #region ISteelPosition members

        /// <summary>
        /// The Steel Position.
        /// </summary>
        public ISteelPositions SteelPositionModule1 { get; set; }

        #endregion ISteelPosition members

    }
}
