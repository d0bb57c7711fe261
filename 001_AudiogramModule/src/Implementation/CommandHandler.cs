/*
 * Implements WPF's ICommand: CanExecute answers true for any parameter, and the CanExecuteChanged
 * accessors keep no subscribers.
 */
namespace AudiogramModule.Implementation
{
    using System;
    using System.Windows.Input;

    public class CommandHandler : ICommand
    {
        public CommandHandler(Action action, bool canExecute)
        {
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged
        {
            add
            {
            }

            remove
            {
            }
        }

        public void Execute(object parameter)
        {
        }

        private readonly Action _action;
        private readonly bool _canExecute;
        private EventHandler canExecuteChanged;
    }
}
