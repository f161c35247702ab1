using ScageBusinessLibrary.SharedCage;

namespace ScageBusinessLibrary.CircularCage
{
    /// <summary>
    /// Folding of a ring.
    /// </summary>
    public interface IRingFolding : IFolding
    {
    }
}
