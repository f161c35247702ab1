/*
 * Carries an error text and an optional owner window; ToString returns the bare error text, so
 * printing the message shows only the error.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Windows;

namespace ViewModels.Messages;

public class OnErrorDialogMessage(string error, Window? parent = null) : MessageBase
{
    public string Error { get; } = error;
    public Window? Parent { get; } = parent;

    public override string ToString()
    {
        return Error;
    }
}
