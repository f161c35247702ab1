/*
 * Names the two modes in which a cage result can be shown.
 */
namespace ViewModels.ViewModel.Cage
{
    public enum CageResultDisplayTypeEnum
    {
        SteelSection,
        ElevationView
    }
}
