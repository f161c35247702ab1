/*
 * Describes a named Foxta variant with a serial number, its piles, a selected pile and a selected
 * load case, along with their lists; it can be copied.
 */
using System.Collections.Generic;

namespace ScageBusinessLibrary.Phasage;

public interface IFoxtaVariant
{
    string Name { get; set; }
    int Serial { get; set; }
    List<IFoxtaGroupiePile> GroupiePiles { get; set; }
    IFoxtaGroupiePile GroupiePile { get; set; }
    int GroupieLoadCase { get; set; }
    List<int> GroupieLoadCases { get; set; }
    
    bool IsDefaultVariant();
    IFoxtaVariant Copy();
}
