/*
 * Two result modes: the retained steel section, or the interaction diagram.
 */
using WPFLocalizeExtension.Engine;

namespace ViewModels.ViewModel.CircularSteelSections
{
    public enum CircularSteelSectionResultMode
    {
        RetainedSteelSection,
        InteractionDiagram
    }
}
