using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages;

/// <summary>
/// Publish when new source section acquired
/// </summary>
public class PhaseSourceChangedMessage : MessageBase
{
    /// <summary>
    /// Carries no data; receivers reload from shared state when it arrives.
    /// </summary>
    public PhaseSourceChangedMessage()
    {
    }
}
