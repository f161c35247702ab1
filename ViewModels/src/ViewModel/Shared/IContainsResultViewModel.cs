/*
 * Declares result reloading. ReloadResults returns a Task that callers can await, while
 * WaitForResults returns void.
 */
using System.Threading.Tasks;
using SydeNo.ViewModels;

namespace ViewModels.ViewModel.Shared
{
    public interface IContainsResultViewModel : IViewModelBased
    {
        void WaitForResults();
        Task ReloadResults();
    }
}
