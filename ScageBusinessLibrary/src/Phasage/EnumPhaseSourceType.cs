/*
 * Names the three kinds of phase source: Krea, Foxta and Excel.
 */
namespace ScageBusinessLibrary.Phasage;

public enum EnumPhaseSourceType
{
    Krea, Foxta, Excel
}
