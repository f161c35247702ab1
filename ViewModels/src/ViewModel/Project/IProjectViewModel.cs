/*
 * Declares the project view model, which exposes a case manager and a properties editor as
 * read-only parts.
 */
using ScageBusinessLibrary;
using SydeNo.ViewModels;
using ViewModels.ViewModel.Properties;

namespace ViewModels.ViewModel.Project
{
    public interface IProjectViewModel : IViewModelBased, IUndoableDataVm<IScageFile>
    {
        ICaseManagerViewModel CaseManagerViewModel { get; }
        IPropertiesEditorViewModel PropertyEditor { get; }
    }
}
