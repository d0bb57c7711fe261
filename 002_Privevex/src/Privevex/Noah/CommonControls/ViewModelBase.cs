/*
 * Gives view models property-change notification and wraps a delegate as a command. All three
 * raising helpers go through the virtual OnPropertyChanged, so an override sees every
 * notification. SetField raises it only when the value actually changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged by name, by property expression or for the caller.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            // Only a direct member access such as () => Name works; any other lambda body fails
            // this cast.
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(propertyName);
        }

        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Uses the default equality of T, so assigning an equal value returns false and raises
            // nothing.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }

    /// <summary>
    /// Command that runs the given action with the command parameter.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;

        public RelayCommand(Action<object> execute)
        {
            _execute = execute;
        }

        /// <summary>
        /// Handlers are forwarded to CommandManager.RequerySuggested, which WPF raises on its own,
        /// for example after input. Because CanExecute is always true, this only makes bound
        /// controls ask again.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute(parameter);
    }
}
