/*
 * Asks a listener to show a file dialog of the given kind on behalf of a view model; the filter is
 * optional and null when omitted.
 */
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Shared;

namespace ViewModels.Messages;

public class OnOpenFileDialogMessage(IHandleOpenFileDialog viewModel, FileDialogType fileDialogType, string? filter = null) : MessageBase
{
    public IHandleOpenFileDialog ViewModel { get; } = viewModel;
    public FileDialogType FileDialogType { get; } = fileDialogType;
    public string? Filter { get; } = filter;
}
