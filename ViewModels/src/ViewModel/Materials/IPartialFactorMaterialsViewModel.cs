using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Materials
{
    /// <summary>
    /// Partial factor card of the materials page, reading the current case's wall material.
    /// </summary>
    public interface IPartialFactorMaterialsViewModel : IPartialFactorViewModel
    {
    }
}
