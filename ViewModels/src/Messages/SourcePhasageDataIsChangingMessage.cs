/*
 * Holds no data; receiving this MvvmLight message type is the signal.
 */
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages;

public class SourcePhasageDataIsChangingMessage : MessageBase
{
    public SourcePhasageDataIsChangingMessage()
    {
    }
}
