/*
 * A data-free MvvmLight message whose type alone tells receivers what to do.
 */
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages;

public class ReorderCollectionMessage : MessageBase
{
    public ReorderCollectionMessage()
    {
        
    }
}
