/*
 * A transversal zone of a cage element, defined by a settable Ztop and Spacing; it lists its
 * transversal levels with their lower and upper bounds, gives its available section and holds
 * geometrical exceptions that can act on levels.
 */
using System.Collections.Generic;
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    public interface ITransversalZone : IMassObject, ICageElementChild, ICageChild
    {
        Length Ztop { get; set; }

        Length Spacing { get; set; }

        List<IGeometricalException> GeometricalExceptions { get; }

        Length GetHeight();

        List<Length> GetTransversalLevels();

        Area GetTranversalAvailableSection();

        Length GetLowerTransversalLevel();

        Length GetUpperTransversalLevel();
    }
}
