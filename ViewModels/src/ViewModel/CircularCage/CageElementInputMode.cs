/*
 * Two input modes for a cage element, each tagged with a localizable description key for its
 * display text.
 */
using ViewModels.Shared;

namespace ViewModels.ViewModel.CircularCage
{
    public enum CageElementInputMode
    {
        [LocalizableDescription("CageInput_Mode_Longitudinal")]
        Longitudinal,
        [LocalizableDescription("CageInput_Mode_Transversal")]
        Transversal
    }
}
