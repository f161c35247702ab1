/*
 * Gives an object a settable position code string.
 */
namespace ScageBusinessLibrary.Module2;

public interface IPositionnableObject
{
    string PositionCode { get; set; }
}
