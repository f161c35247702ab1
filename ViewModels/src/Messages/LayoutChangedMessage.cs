/*
 * Carries no data; its arrival alone signals that the layout changed.
 */
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages;

public class LayoutChangedMessage : MessageBase
{
}
