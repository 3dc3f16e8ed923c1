/*
 * Runs one export or import operation on a thread-pool task and reports the result through events.
 * StartAsync passes a cancellation token to the subclass's PerformOperation. A continuation then
 * turns the task's final state into OperationFinished or OperationAborted, unless
 * IsDoNotContinueTask is set. Stop and any raising of OperationAborted both cancel the same token
 * source, so the work halts only where PerformOperation checks that token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ExportImportUtilite.CustomEventArgs;
using ExportImportUtilite.Properties;

namespace ExportImportUtilite.Actions
{
    public abstract class ActionBase
    {
        public const int ProcessTimeout = 15000;
        /// <summary>
        /// There is one source per instance and it stays cancelled once cancelled, so after Stop a
        /// later StartAsync ends Canceled straight away.
        /// </summary>
        private readonly CancellationTokenSource _tokenSource = new CancellationTokenSource();
        private readonly CancellationToken _token;
        protected ActionBase()
        {
            _token = _tokenSource.Token;
            // Subscribed in the constructor, so raising OperationAborted always cancels the token.
            OperationAborted += ActionBase_OperationAborted;
        }

        /// <summary>
        /// When true, the continuation raises no finished or aborted event.
        /// </summary>
        protected bool IsDoNotContinueTask { get; set; }

        #region events
        public event EventHandler<ActionEventArgs> OperationFinished;
        public event EventHandler<ActionEventArgs> OperationAborted;
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        #endregion

        #region public functions
        public void StartAsync()
        {
            var task = Task.Factory.StartNew(() =>
            {
                // _token is also passed to StartNew, so a cancel before the task starts leaves it
                // Canceled without calling PerformOperation.
                PerformOperation(_tokenSource.Token);
            }, _token);
            task.ContinueWith(CheckOperationResult);
        }

        protected void CheckOperationResult(Task task)
        {
            if (IsDoNotContinueTask)
            {
                return;
            }
            // Any exception that does not end the task as Canceled is reported as a busy file
            // through OperationFinished, not OperationAborted.
            if (task.IsFaulted)
            {
                OnOperationFinished(new ActionEventArgs(OperationStatuses.FileIsBusy,
        Resources.DatabaseIsBusyText));
            }
            else if (task.IsCanceled)
            {
                // Reached when PerformOperation throws OperationCanceledException carrying this
                // token.
                OnOperationAborted(new ActionEventArgs(OperationStatuses.AbortedByUser,
                      Resources.AbortedByUserText));
            }
            else if (task.IsCompleted)
            {
                OnOperationFinished(new ActionEventArgs(OperationStatuses.OperationSuccessfull,
                                        Resources.OperationSuccesfulText));
            }
        }

        public void Stop()
        {
            _tokenSource.Cancel();
        }
        #endregion

        #region protected functions
        protected abstract void PerformOperation(CancellationToken token);
        protected string TargetFile { get; set; }
        protected string SourceFile { get; set; }
        public string Title { get; set; }

        protected virtual void OnProgressChanged(ProgressChangedEventArgs e)
        {
            EventHandler<ProgressChangedEventArgs> handler = ProgressChanged;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Subclasses subscribe this to a CopyFileHelper's ProgressChanged so its percentages reach
        /// this action's listeners unchanged.
        /// </summary>
        protected void copyFileHelper_OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            OnProgressChanged(e);
        }

        protected virtual void OnOperationAborted(ActionEventArgs e)
        {
            EventHandler<ActionEventArgs> handler = OperationAborted;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnOperationFinished(ActionEventArgs e)
        {
            EventHandler<ActionEventArgs> handler = OperationFinished;
            if (handler != null) handler(this, e);
        }
        #endregion

        #region private function
        private void ActionBase_OperationAborted(object sender, EventArgs e)
        {
            _tokenSource.Cancel();
        }
        #endregion
    }
}
