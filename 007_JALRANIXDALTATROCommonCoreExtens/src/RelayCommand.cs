/*
 * Wraps an execute delegate and an optional predicate as a WPF ICommand. A missing predicate means
 * the command is always enabled, and change notification is handed to the CommandManager instead
 * of being raised by the command itself.
 */
using System;
using System.Windows.Input;

namespace JALRANIX.DALTATRO.Common.Core
{
    /// <summary>
    /// An ICommand running a delegate; CanExecute is re-queried through the CommandManager once
    /// the UI subscribes.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            // A null action is rejected here, so Execute never has to test for it.
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(parameter);

        public void Execute(object parameter) => _execute(parameter);
    }
}
