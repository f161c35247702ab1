/*
 * Single contract for anything that reports its mass as a UnitsNet Mass.
 */
using UnitsNet;

namespace ScageBusinessLibrary.SharedCage
{
    public interface IMassObject
    {
        Mass GetMass();
    }
}
