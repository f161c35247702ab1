/*
 * Lists the cage zones, or a personalized level, that a cage element can display.
 */
namespace ScageBusinessLibrary.Module2;

public enum EnumSectionZone
{
    CurrentElement,
    CurrentLongitudinalBar, 
    CurrentTransversalZone, 
    PersonnalizedLevel
}
