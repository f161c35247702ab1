/*
 * Diagram of steel sections by level for a circular section, kept in a list that starts empty.
 */
using System.Collections.Generic;
using DalveNo.DiagramManager;

namespace ScageBusinessLibrary.Results.Circular;

public class CircularSteelSectionsDiagram : ICircularSteelSectionsDiagram, IDiagram<ICircularSteelSectionSet>
{
    #region Constructor

    public CircularSteelSectionsDiagram()
    {
        Diagram = new List<ICircularSteelSectionSet>();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Longitudinal diagram
    /// </summary>
    public List<ICircularSteelSectionSet> Diagram { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public List<ICircularSteelSectionSet> GetValues()
    {
        // Returns the stored list itself, so entries a caller adds end up in this diagram.
        return Diagram;
    }

   
    #endregion
}
