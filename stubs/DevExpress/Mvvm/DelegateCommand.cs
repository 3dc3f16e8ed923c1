// Stand-in for DevExpress.Xpf.Mvvm.DelegateCommand (not served): an ICommand over delegates.
using System;
using System.Windows.Input;

namespace DevExpress.Xpf.Mvvm
{
    public class DelegateCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public DelegateCommand(Action execute) : this(execute, null, true)
        {
        }

        /// <param name="useCommandManager">true: CanExecuteChanged follows CommandManager.RequerySuggested</param>
        public DelegateCommand(Action execute, bool useCommandManager) : this(execute, null, useCommandManager)
        {
        }

        public DelegateCommand(Action execute, Func<bool> canExecute, bool useCommandManager)
        {
            if (execute == null) throw new ArgumentNullException("execute");
            _execute = execute;
            _canExecute = canExecute;
            UseCommandManager = useCommandManager;
        }

        private bool UseCommandManager { get; set; }

        private EventHandler _canExecuteChanged;

        public event EventHandler CanExecuteChanged
        {
            add
            {
                if (UseCommandManager) CommandManager.RequerySuggested += value;
                else _canExecuteChanged += value;
            }
            remove
            {
                if (UseCommandManager) CommandManager.RequerySuggested -= value;
                else _canExecuteChanged -= value;
            }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
                _execute();
        }

        public void RaiseCanExecuteChanged()
        {
            var handler = _canExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
