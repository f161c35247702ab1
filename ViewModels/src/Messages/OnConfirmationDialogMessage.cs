/*
 * Bundles the text of a confirmation dialog with the view model behind that dialog and an optional
 * owner window, which defaults to null.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using ViewModels.Shared;

namespace ViewModels.Messages;

public class OnConfirmationDialogMessage(IHandleValidationDialog viewModel, string message, Window? parent = null) : MessageBase
{
    public IHandleValidationDialog ViewModel { get; } = viewModel;
    public string Message { get; } = message;
    public Window? Parent { get; } = parent;
}
