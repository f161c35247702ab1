/*
 * Wraps a circular torsor with its combination, pile name and SLS and ULS situations into one
 * cloneable preliminary design entry.
 */
using ScageBusinessLibrary.Shared;
using ScageBusinessLibrary.Wall;

namespace ScageBusinessLibrary.Loads;

public interface ICircularTorsorPreliminaryDesign
{
    ICircularTorsor CircularTorsor { get; set; }
    EnumSlsUls Combination { get; set; }
    string PileName { get; set; }
    EnumSlsSituation SlsSituation { get; set; }
    EnumUlsSituation UlsSituation { get; set; }
    ICircularTorsorPreliminaryDesign GetClone();
}
