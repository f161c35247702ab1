/*
 * Two input modes for circular steel sections: phases and envelopes, or cage.
 */
using WPFLocalizeExtension.Engine;

namespace ViewModels.ViewModel.CircularSteelSections
{
    public enum CircularSteelSectionInputMode
    {
        PhasesEnvelopes,
        Cage
    }
}
