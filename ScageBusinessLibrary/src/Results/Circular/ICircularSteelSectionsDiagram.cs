using System.Collections.Generic;
using DalveNo.DiagramManager;

namespace ScageBusinessLibrary.Results.Circular
{
    /// <summary>
    /// Steel area against level along a circular cage.
    /// </summary>
    public interface ICircularSteelSectionsDiagram : IDiagram<ICircularSteelSectionSet>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the diagram.
        /// </summary>
        /// <value>The diagram.</value>
        List<ICircularSteelSectionSet> Diagram { get; set; }

        #endregion
    }
}
