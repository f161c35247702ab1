/*
 * An MvvmLight message without fields, sent purely as a type signal.
 */
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages
{
    public class ShowExamplesMessage : MessageBase
    {
        public ShowExamplesMessage()
        {
        }
    }
}
