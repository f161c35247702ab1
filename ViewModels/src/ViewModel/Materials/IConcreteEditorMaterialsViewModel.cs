using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Materials
{
    /// <summary>
    /// Concrete editor of the materials page.
    /// </summary>
    public interface IConcreteEditorMaterialsViewModel : IConcreteEditorViewModel
    {
    }
}
