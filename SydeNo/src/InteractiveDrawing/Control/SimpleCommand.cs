using System;
using System.Windows.Input;

namespace SydeNo.InteractiveDrawing.Control
{
    class SimpleCommand : ICommand
    {
        /// <summary>
        /// The action is held strongly, so it stays alive as long as this command does.
        /// </summary>
        private readonly Action _action;

        public SimpleCommand(Action action)
        {
            _action = action;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _action?.Invoke();
        }

#pragma warning disable CS0067
        public event EventHandler CanExecuteChanged;
#pragma warning restore CS0067
    }
}
