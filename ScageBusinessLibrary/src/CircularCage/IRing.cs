/*
 * A foldable steel bar with ring foldings, tied to a parent circular cage and copyable.
 */
using ScageBusinessLibrary.SharedCage;

namespace ScageBusinessLibrary.CircularCage
{
    public interface IRing : IFoldableSteelBar<IRingFolding>
    {
        ICircularCage ParentCircularCage { get; }

        IRing GetCopy(ICircularCage parent);
    }
}
