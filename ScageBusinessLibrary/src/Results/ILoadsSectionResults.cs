using ScageBusinessLibrary.Loads;
using ScageBusinessLibrary.Wall;
using DalveNo.DiagramManager;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Results of one load section in a phase, with steel placement and diagram links.
    /// </summary>
    public interface ILoadsSectionResults : ILoadsSectionResultsModule1, IDiagramEntry
    {
        #region Properties

        /// <summary>
        /// Practical steel, as distinct from the ULS and SLS required sets in the base interface.
        /// </summary>
        ISteelSectionsSet PracticalSteelSections { get; set; }
        
        /// <summary>
        /// Steel positions that go with the practical steel sections.
        /// </summary>
        ISteelPositions SteelPositions { get; set; }

        /// <summary>
        /// Set of steel diameters for a given calculation section
        /// </summary>
        /// <value>The equivalent diameters set.</value>
        IEquivalentDiametersSet EquivalentDiametersSet { get; set; }

        /// <summary>
        /// Gets or sets the results.
        /// </summary>
        /// <value>The results.</value>
        ScageBusinessLibrary.Results.Design.ISectionResults Results { get; set; }

        /// <summary>
        /// Gets or sets the index of the diagram.
        /// </summary>
        /// <value>The index of the diagram.</value>
        int DiagramIndex { get; set; }

        /// <summary>
        /// Gets or sets the original diagram.
        /// </summary>
        /// <value>The original diagram.</value>
        EnumDiagram OriginalDiagram { get; set; }

        #endregion
    }
}
