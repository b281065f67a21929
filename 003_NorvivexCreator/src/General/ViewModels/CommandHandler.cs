using System;
using System.Windows.Input;

namespace Norvivex.Creator.General.ViewModels
{
    /// <summary>
    /// A command that runs an action; whether it may run is fixed when it is made.
    /// </summary>
    public class CommandHandler : ICommand
    {
        private readonly Action action;
        private readonly bool canExecute;

        public CommandHandler(Action action, bool canExecute)
        {
            this.action = action;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute;
        }

        public void Execute(object parameter)
        {
            action();
        }
    }
}
