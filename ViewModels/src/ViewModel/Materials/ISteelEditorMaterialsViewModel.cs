using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Materials
{
    /// <summary>
    /// Steel editor of the materials page.
    /// </summary>
    public interface ISteelEditorMaterialsViewModel : ISteelEditorViewModel
    {
    }
}
