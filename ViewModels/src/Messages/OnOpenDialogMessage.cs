/*
 * Describes a window to open for a view model: its owner, modality, resizing, whether several
 * copies may be open, whether loading is shown, and a cancelable handler for closing. Left at
 * their defaults, these options give a non-modal, resizable, single-instance window with no
 * loading display and no close handler.
 */
using GalaSoft.MvvmLight.Messaging;
using System.ComponentModel;
using System.Windows;
using ViewModels.Shared;

namespace ViewModels.Messages;

public class OnOpenDialogMessage(IHandleWindow vm, Window? parent, bool isModal = false, bool canResize = true, bool canOpenMultipleTimes = false, bool showLoading = false, CancelEventHandler? closeAction = null) : MessageBase
{
    public IHandleWindow ViewModel { get; } = vm;
    public Window? Parent { get; } = parent;
    public bool IsModal { get; } = isModal;
    public bool CanResize { get; } = canResize;
    public bool CanOpenMultipleTimes { get; } = canOpenMultipleTimes;
    public bool ShowLoading { get; } = showLoading;
    public CancelEventHandler? CloseAction { get; } = closeAction;

    /// <summary>
    /// Shortcut for an ownerless window with every other option at its default.
    /// </summary>
    public OnOpenDialogMessage(IHandleWindow vm) : this(vm, null)
    {
    }
}
