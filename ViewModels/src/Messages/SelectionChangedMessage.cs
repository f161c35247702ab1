using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages;

/// <summary>
/// Send when graph motion selection
/// </summary>
public class SelectionChangedMessage : MessageBase
{
    /// <summary>
    /// Carries no data; receivers read the current selection themselves.
    /// </summary>
    public SelectionChangedMessage()
    {
    }
}
