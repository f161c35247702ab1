using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Materials
{
    /// <summary>
    /// Standard annex selector of the materials page.
    /// </summary>
    public interface IStandardAnnexMaterialsViewModel : IStandardAnnexViewModel
    {
    }
}
