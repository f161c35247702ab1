/*
 * Empty MvvmLight message; only its type reaches receivers as the signal.
 */
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages
{
    public class ResetDatasMessage : MessageBase
    {
        public ResetDatasMessage()
        {
        }
    }
}
