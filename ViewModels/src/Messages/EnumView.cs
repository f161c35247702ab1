/*
 * The three views that can be chosen: calculator, help and about.
 */
namespace ViewModels.Messages;

public enum EnumView
{
    Calculator,
    Help,
    About
}
