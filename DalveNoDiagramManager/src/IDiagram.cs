/*
 * Generic contract for a diagram that hands back its entries, restricted to IDiagramEntry types.
 */
using System.Collections.Generic;

namespace DalveNo.DiagramManager
{
    public interface IDiagram<T> where T : IDiagramEntry
    {
        List<T> GetValues();
    }
}
