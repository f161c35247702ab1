/*
 * Carries no data; its arrival alone signals a change of phase selection.
 */
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages;

public class OnChangePhaseSelectionMessage : MessageBase
{
}
