/*
 * An MvvmLight message carrying a single file path, passed on unchecked.
 */
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages;

public class OpenFileMessage : MessageBase
{
    public string FilePath { get; }

    public OpenFileMessage(string filePath)
    {
        FilePath = filePath;
    }
}
