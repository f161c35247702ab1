/*
 * Generic contract that returns a clone typed as T; ITorsor uses it with itself.
 */
namespace ScageBusinessLibrary.Loads;

public interface IGenericCloneable<T>
{
    T GetClone();
}
