/*
 * Carries nothing; receivers act solely on getting this message type.
 */
using GalaSoft.MvvmLight.Messaging;

namespace ViewModels.Messages;

public class ReloadPhasesEnvelopesMessage : MessageBase
{
    public ReloadPhasesEnvelopesMessage()
    {

    }
}
