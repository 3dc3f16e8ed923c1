/*
 * Backs the progress window. Building it starts a background worker that runs the whole database
 * upgrade and turns the upgrade's events into bindable properties. Maximum becomes the total
 * script count, Value counts scripts, ProccessMessage carries a cycling row of dots, and on finish
 * the bar is filled and OnClose is raised. The handlers run on the worker thread, because
 * DbCreatorContext raises its events synchronously from UpdateDb.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpf.Mvvm;
using JALTEVIK.InstallScripts.DbCreator;
using JALTEVIK.InstallScripts.DbCreator.EventArgs;

namespace JALTEVIK.InstallScripts.MVVM.ViewModels
{
    class MainViewModel : ViewModelBase
    {
        private double _value;
        private string _title;
        private string _proccessMessage;
        private string _proccessHeader;

        private readonly BackgroundWorker _backgroundWorker = new BackgroundWorker();

        private string proccessing = ".";
        /// <summary>
        /// Stays at 100 until the initialization event supplies the real script count.
        /// </summary>
        public int _maximum = 100;

        public int Maximum
        {
            get { return _maximum; }
            set
            {
                _maximum = value;
                RaisePropertyChanged("Maximum");
            }
        }

        public double Value
        {
            get { return _value; }
            set
            {
                _value = value;
                RaisePropertyChanged("Value");
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        public string ProccessMessage
        {
            get { return _proccessMessage; }
            set
            {
                _proccessMessage = value;
                RaisePropertyChanged("ProccessMessage");
            }
        }

        public string ProccessHeader
        {
            get { return _proccessHeader; }
            set
            {
                _proccessHeader = value;
                RaisePropertyChanged("ProccessHeader");
            }
        }

        public event EventHandler OnClose;

        public MainViewModel()
        {
            Title = Resource.Title;
            ProccessHeader = Resource.ProccessHeaderStart;
            ProccessMessage = Resource.ProccessMessage;

            _backgroundWorker.DoWork += _backgroundWorker_DoWork;
            // The upgrade starts during construction, on a thread-pool thread.
            _backgroundWorker.RunWorkerAsync();
        }

        private void _backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Initialization();
        }

        private void dbCreator_OnInitialization(object sender, DbCreatorInitializationEventArgs e)
        {
            Maximum = e.Maximum;
            ProccessHeader = string.Format(Resource.ProccessHeader, (!string.IsNullOrEmpty(e.Version)) ? e.Version : "1.0.0.0", e.VersionUpdate);

        }

        private void dbCreator_OnNextScript(object sender, DbCreatorNextScriptEventArgs e)
        {
            // Doubling gives "." to "..", then "....", then "........", which is over 4 and resets
            // to ".". The messages therefore cycle through two, four and one dot.
            proccessing += proccessing;

            if (string.IsNullOrEmpty(proccessing) || proccessing.Length > 4)
            {
                proccessing = ".";
            }

            // One step per script, so after the last script Value equals the count from the
            // initialization event.
            Value++;
            ProccessMessage = $"{Resource.ProccessMessage}{proccessing}";
        }

        private void dbCreator_OnFinish(object sender, System.EventArgs e)
        {
            // Filling the bar here also covers runs with no scripts and runs stopped by a
            // rollback.
            Value = Maximum;
            ProccessMessage = Resource.ProccessFinish;
            if (OnClose != null) OnClose(this, new System.EventArgs());
        }

        /// <summary>
        /// Runs the upgrade synchronously on the calling thread. UpdateDb catches its own
        /// exceptions, so this returns normally even after a failed run.
        /// </summary>
        public void Initialization()
        {
            IDbCreator dbCreator = new SQLiteDbCreator();
            var context = new DbCreatorContext(dbCreator);

            context.OnInitialization += dbCreator_OnInitialization;
            context.OnNextScript += dbCreator_OnNextScript;
            context.OnFinish += dbCreator_OnFinish;
            context.UpdateDb();
        }
    }
}
