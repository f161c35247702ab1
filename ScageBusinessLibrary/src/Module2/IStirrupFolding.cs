using ScageBusinessLibrary.SharedCage;

namespace ScageBusinessLibrary.Module2
{
    /// <summary>
    /// Folding of a stirrup.
    /// </summary>
    public interface IStirrupFolding : IFolding
    {
    }
}
