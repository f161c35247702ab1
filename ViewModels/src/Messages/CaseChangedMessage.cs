/*
 * Carries no data; receivers act only on receiving this message type.
 */
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages;

public class CaseChangedMessage : MessageBase
{
}
