/*
 * Gives an object read-only access to the ICage that contains it.
 */
namespace ScageBusinessLibrary.SharedCage
{
    public interface ICageChild
    {
        ICage ParentCage { get; }
    }
}
