/*
 * Another data-less MvvmLight message: receivers react only to its type arriving.
 */
using GalaSoft.MvvmLight.Messaging;
using ScageBusinessLibrary.Phasage;

namespace ViewModels.Messages
{
    public class DataChangedCalculatorMessage : MessageBase
    {
        public DataChangedCalculatorMessage()
        {
        }

    }
}
