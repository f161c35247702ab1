/*
 * A cage element limited to circular zones and bars. It knows its parent circular cage and can be
 * copied under a new parent.
 */
using ScageBusinessLibrary.SharedCage;

namespace ScageBusinessLibrary.CircularCage
{
    public interface ICircularCageElement : ICageElement<ICircularTransversalZone, ICircularLongitudinalBar>
    {
        ICircularCage ParentCircularCage { get; }

        ICircularCageElement GetCopy(ICircularCage parent);
    }
}
