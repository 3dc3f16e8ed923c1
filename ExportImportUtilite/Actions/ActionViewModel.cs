/*
 * Adapts one ActionBase for WPF binding. The constructor subscribes to the action's abort,
 * progress and finish events and turns them into Progress and CurrentAction change notifications.
 * It then re-raises abort and finish with the view model as the sender. StartCommand and
 * StopCommand each set a status text first and then call the action's StartAsync or Stop. A view
 * reacts to the outcome by subscribing to OperationFinished and OperationAborted.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Mvvm;
using ExportImportUtilite.Actions;
using ExportImportUtilite.CustomEventArgs;
using ExportImportUtilite.Properties;

namespace ExportImportUtilite.Actions
{
    public class ActionViewModel : ViewModelBase
    {
        private readonly ActionBase _actionBase;
        private DelegateCommand _stopCommand;
        private DelegateCommand _startAsyncCommand;
        /// <summary>
        /// Copied unchanged from each progress event's Percentage, with no scaling here.
        /// </summary>
        private double _progress;
        private bool _actionCanceled;
        private string _currentAction = Resources.WaitingForStartText;

        public double Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertiesChanged("Progress");
            }
        }

        public string Title
        {
            get { return _actionBase.Title; }
        }

        public string CurrentAction
        {
            get { return _currentAction; }
            set
            {
                _currentAction = value;
                RaisePropertiesChanged("CurrentAction");
            }
        }

        public event EventHandler<ActionEventArgs> OperationFinished;

        public event EventHandler<ActionEventArgs> OperationAborted;

        public ActionViewModel(ActionBase actionBase)
        {
            _actionBase = actionBase;
            _actionBase.OperationAborted += _actionBase_OperationAborted;
            _actionBase.ProgressChanged += _actionBase_OnProgressChanged;
            _actionBase.OperationFinished += _actionBase_OperationFinished;
        }

        private void _actionBase_OperationAborted(object sender, ActionEventArgs e)
        {
            CurrentAction = Resources.AbortedByUserText;
            OnOperationAborted(e);
        }

        private void _actionBase_OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Progress = e.Percentage;
        }

        private void _actionBase_OperationFinished(object sender, ActionEventArgs e)
        {
            // Only success replaces the status text. Any other status keeps the previous text,
            // such as the copying message, and the event is still forwarded.
            if (e.ActionStatus == OperationStatuses.OperationSuccessfull)
            {
                CurrentAction = Resources.OperationSuccesfulText;
            }
            OnOperationFinished(e);
        }

        public DelegateCommand StartCommand
        {
            // Created on first access and cached, so every binding and caller shares one command
            // instance.
            get { return _startAsyncCommand ?? (_startAsyncCommand = new DelegateCommand(StartAsync, true)); }
        }

        private void StartAsync()
        {
            CurrentAction = Resources.CopyingInProgressText;
            _actionBase.StartAsync();
        }

        public DelegateCommand StopCommand
        {
            get { return _stopCommand ?? (_stopCommand = new DelegateCommand(Stop, CanExecuteStopCommand, true)); }
        }

        public void Stop()
        {
            CurrentAction = Resources.CancelText;
            _actionBase.Stop();
            // No member clears this flag, so after the first Stop it stays true and
            // CanExecuteStopCommand keeps the stop command disabled for this instance.
            _actionCanceled = true;
        }

        private bool CanExecuteStopCommand()
        {
            return !_actionCanceled;
        }

        protected virtual void OnOperationAborted(ActionEventArgs e)
        {
            // Copying the delegate to a local means an unsubscribe on another thread between the
            // null check and the call cannot make the call fail.
            EventHandler<ActionEventArgs> handler = OperationAborted;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnOperationFinished(ActionEventArgs e)
        {
            EventHandler<ActionEventArgs> handler = OperationFinished;
            if (handler != null) handler(this, e);
        }
    }
}
