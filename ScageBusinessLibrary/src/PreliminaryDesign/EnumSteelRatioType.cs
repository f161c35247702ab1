/*
 * Chooses between the NFP94262 steel ratio type and a personalized one.
 */
namespace ScageBusinessLibrary.PreliminaryDesign;

public enum EnumSteelRatioType
{
    NFP94262,
    Personalized
}
