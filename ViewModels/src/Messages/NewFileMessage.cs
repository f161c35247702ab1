/*
 * Carries no data; its arrival alone signals a request for a new file.
 */
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages;

public class NewFileMessage : MessageBase
{
}
