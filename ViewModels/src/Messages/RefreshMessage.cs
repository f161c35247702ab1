/*
 * An MvvmLight message with no payload; its arrival is the signal.
 */
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages;

public class RefreshMessage : MessageBase
{
    public RefreshMessage()
    {
            
    }
}
