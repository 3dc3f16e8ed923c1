using System;
using System.Windows.Input;

namespace JALTEVIK.ViewModels.Surveillance
{
    /// <summary>
    /// Команда, вызывающая действие напрямую: исключения действия доходят до вызвавшего Execute
    /// (SaveAsDialogView различает по ним пустое и занятое имя).
    /// </summary>
    public class DirectCommand<T> : ICommand
    {
        private readonly Action<T> _execute;

        public DirectCommand(Action<T> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter is T ? (T)parameter : default(T));
        }
    }
}
