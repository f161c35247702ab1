using ViewModels.ViewModel.Shared;

namespace ViewModels.ViewModel.Materials
{
    /// <summary>
    /// One partial factor row of the materials page.
    /// </summary>
    public interface IPartialFactorLineMaterialsViewModel : IPartialFactorLineViewModel
    {
    }
}
