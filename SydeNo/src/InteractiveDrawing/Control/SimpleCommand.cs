using System;
using System.Windows.Input;

namespace SydeNo.InteractiveDrawing.Control
{
    class SimpleCommand : ICommand
    {
        /// <summary>
        /// The action is also held strongly, so it stays alive as long as this command does.
        /// </summary>
        private readonly WeakReference<Action> _execute;
        private readonly Action _action;

        public SimpleCommand(Action action)
        {
            _execute = new WeakReference<Action>(action);
            _action = action;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            Action executeAction;
            if (_execute.TryGetTarget(out executeAction)) executeAction();
        }

#pragma warning disable CS0067
        public event EventHandler CanExecuteChanged;
#pragma warning restore CS0067
    }
}
