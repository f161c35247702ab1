/*
 * Available steel sections as lists of length and area pairs: one list for the left longitudinal
 * bars, one for the right longitudinal bars, and one for transversal steel.
 */
using System;
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.Results
{
    public interface IAvailableSteelSectionsDiagrams
    {
        #region Properties

        List<Tuple<Length, Area>> LongitudinalDiagramLeft { get; set; }

        List<Tuple<Length, Area>> LongitudinalDiagramRight { get; set; }

        List<Tuple<Length, Area>> TransversalDiagram { get; set; }

        #endregion
    }
}
