using System;
using System.Windows.Input;

namespace SydeNo.InteractiveDrawing.Control
{
    class SimpleCommand : ICommand
    {
        /// <summary>
        /// The action is held weakly. If only this command references it, it may be collected, and
        /// Execute then does nothing.
        /// </summary>
        private readonly WeakReference<Action> _execute;

        public SimpleCommand(Action action)
        {
            _execute = new WeakReference<Action>(action);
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
