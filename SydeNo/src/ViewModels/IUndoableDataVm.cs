/*
 * A view model that receives its data from a context object through SetDatas.
 */
namespace SydeNo.ViewModels
{
    public interface IUndoableDataVm<T> :  IViewModelBased
        where T : class
    {
        void SetDatas(T context);
    }
}
