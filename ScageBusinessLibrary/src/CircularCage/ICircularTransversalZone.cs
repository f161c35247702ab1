/*
 * A transversal zone of a circular cage. It knows its parent cage and element, holds a settable
 * bar count and a read-only ring, and can be copied under a new element.
 */
using UnitsNet;
using ScageBusinessLibrary.SharedCage;

namespace ScageBusinessLibrary.CircularCage
{
    public interface ICircularTransversalZone : ITransversalZone
    {
        ICircularCage ParentCircularCage { get; }

        ICircularCageElement ParentCircularCageElement { get; }

        int NumberOfBars { get; set; }

        IRing Ring { get; }

        ICircularTransversalZone GetCopy(ICircularCageElement parent);
    }
}
