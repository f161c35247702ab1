using System;
using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Wall;
using DalveNo.DiagramManager;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Results of one load section of a phase. The loads, the steel section sets and the section
    /// results are created here, so a new instance can be filled without null checks.
    /// </summary>
    [Serializable]
    public class LoadsSectionResults : ILoadsSectionResults
    {
        #region Properties

        /// <inheritdoc />
        public ILoadsSection Loads { get; set; } = new LoadsSection();

        /// <inheritdoc />
        public ISteelSectionsSet RequiredSteelSectionsUls { get; set; } = new SteelSectionsSet();

        /// <inheritdoc />
        public ISteelSectionsSet RequiredSteelSectionsSls { get; set; } = new SteelSectionsSet();

        /// <inheritdoc />
        public ISteelSectionsSet PracticalSteelSections { get; set; } = new SteelSectionsSet();

        /// <inheritdoc />
        public ISteelPositions SteelPositions { get; set; }

        /// <inheritdoc />
        public IEquivalentDiametersSet EquivalentDiametersSet { get; set; }

        /// <inheritdoc />
        public Design.ISectionResults Results { get; set; } = new Design.SectionResults();

        /// <inheritdoc />
        public int DiagramIndex { get; set; }

        /// <inheritdoc />
        public EnumDiagram OriginalDiagram { get; set; }

        #endregion

        /// <summary>
        /// The diagram uses the load level in metres as its Z coordinate.
        /// </summary>
        public double GetZ()
        {
            return Loads.Level.Meters;
        }
    }
}
