/*
 * Extends ICageChild with read-only access to the containing ICageElement.
 */
namespace ScageBusinessLibrary.SharedCage
{
    public interface ICageElementChild : ICageChild
    {
        ICageElement ParentCageElement { get; }
    }
}
