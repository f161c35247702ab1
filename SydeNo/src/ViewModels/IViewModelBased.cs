/*
 * The common view model contract: an undo root value, connecting and disconnecting messaging, a
 * z-index, and Update and Refresh.
 */
namespace SydeNo.ViewModels
{
    public interface IViewModelBased
    {
        object UndoRootValue { get; set; }
        void ConnectMessaging();
        void DisconnectMessaging();
        int ZIndex { get; set; }
        void Update();
        void Refresh();
    }
}
