/*
 * Declares one graph visibility entry: the EnumGraph it controls, whether that graph is visible,
 * and its label, all settable.
 */
using ScageBusinessLibrary;
using ScageBusinessLibrary.Phasage;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.Shared
{
    public interface IGraphVisibilityViewModel : IUndoableDataVm<IScageFile>, IViewModelBased
    {
        EnumGraph GraphType { get; set; }
        bool IsVisible { get; set; }
        string Label { get; set; }
    }
}
