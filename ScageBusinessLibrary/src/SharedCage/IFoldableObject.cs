/*
 * Lets an object expose a settable folding whose type T must implement IFolding.
 */
namespace ScageBusinessLibrary.SharedCage
{
    public interface IFoldableObject<T> where T : IFolding
    {
        T Folding { get; set; }
    }
}
