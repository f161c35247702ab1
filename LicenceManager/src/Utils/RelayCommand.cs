using System;

namespace LicenceManager.Utils
{
    /// <summary>
    /// SydeNo's RelayCommand for actions that take no parameter.
    /// </summary>
    public class RelayCommand : SydeNo.CommandHelpers.RelayCommand
    {
        public RelayCommand(Action execute) : base(x => execute())
        {
        }
    }
}
