/*
 * An MvvmLight message with no data of its own; its type alone is the signal.
 */
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary.Phasage;

namespace ViewModels.Messages;

public class DataChangedCalculationDetailsMessage : MessageBase
{

    public DataChangedCalculationDetailsMessage()
    {
    }

}
