using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages;

/// <summary>
/// Publish when new source section acquired
/// </summary>
public class SourcePhasageDataChangedMessage : MessageBase
{
    /// <summary>
    /// Carries no data; it only signals a new source section.
    /// </summary>
    public SourcePhasageDataChangedMessage()
    {
    }
}
