/*
 * An MvvmLight message carrying a warning text and an optional owner window, which stays null when
 * none is given. ToString returns the text.
 */
using System.Windows;
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages;

public class OnWarningDialogMessage : MessageBase
{
    public string Error { get; }

    public Window Parent { get; }

    public OnWarningDialogMessage(string error, Window parent = null)
    {
        Error = error;
        Parent = parent;
    }

    public override string ToString()
    {
        return Error;
    }
}
