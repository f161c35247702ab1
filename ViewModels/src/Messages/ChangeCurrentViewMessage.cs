/*
 * Tells listeners which view to show, given as an EnumView value fixed at construction.
 */
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages;

public class ChangeCurrentViewMessage(EnumView viewModelToShow) : MessageBase
{
    public EnumView ViewModelToShow { get; } = viewModelToShow;
}
