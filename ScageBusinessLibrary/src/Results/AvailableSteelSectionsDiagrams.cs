using System;
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    /// <summary>
    /// Steel areas the cage gives, as level and area pairs, for each face and across.
    /// </summary>
    public class AvailableSteelSectionsDiagrams : IAvailableSteelSectionsDiagrams
    {
        /// <inheritdoc />
        public List<Tuple<Length, Area>> LongitudinalDiagramLeft { get; set; } = new List<Tuple<Length, Area>>();

        /// <inheritdoc />
        public List<Tuple<Length, Area>> LongitudinalDiagramRight { get; set; } = new List<Tuple<Length, Area>>();

        /// <inheritdoc />
        public List<Tuple<Length, Area>> TransversalDiagram { get; set; } = new List<Tuple<Length, Area>>();
    }
}
