namespace ScageBusinessLibrary.Results.Circular
{
    /// <summary>
    /// Pairs the longitudinal and transversal practical steel diagrams of a circular cage.
    /// </summary>
    public interface IAvailableCircularSteelSectionsDiagrams
    {
        #region Properties

        /// <summary>
        /// Gets or sets the longitudinal diagram.
        /// </summary>
        /// <value>The longitudinal diagram.</value>
        ICircularSteelSectionsDiagram LongitudinalDiagram { get; set; }

        /// <summary>
        /// Gets or sets the transversal diagram.
        /// </summary>
        /// <value>The transversal diagram.</value>
        ICircularSteelSectionsDiagram TransversalDiagram { get; set; }

        #endregion
    }
}
