/*
 * Drives a database upgrade. It checks the connection, reads the stored version, collects the
 * script folders newer than that version, and runs every script of every folder inside one
 * transaction. Folder order comes from ScriptFilesManager. After each folder's scripts, the folder
 * name is written as the new version through the same command, so a rollback also drops those
 * version rows. Progress goes out through the events, which are raised synchronously on the
 * calling thread. UpdateDb is the entry point, and it logs and swallows any exception that reaches
 * it.
 */
using System.Collections.Generic;
using System;
using System.Data;
using System.Linq;
using JALTEVIK.InstallScripts.DbCreator.EventArgs;
using JALTEVIK.InstallScripts.Utils;

namespace JALTEVIK.InstallScripts.DbCreator
{
    class DbCreatorContext
    {
        private readonly IDbCreator _dbCreator;
        public event System.EventHandler<DbCreatorInitializationEventArgs> OnInitialization;
        public event System.EventHandler<DbCreatorNextScriptEventArgs> OnNextVersion;
        public event System.EventHandler<DbCreatorNextScriptEventArgs> OnNextScript;
        /// <summary>
        /// Raised when nothing newer is found, after a rollback, and after a commit. It is not
        /// raised when the connection test fails or when something throws before the transaction
        /// starts.
        /// </summary>
        public event System.EventHandler OnFinish;

        public DbCreatorContext(IDbCreator dbCreator)
        {
            _dbCreator = dbCreator;
        }

        /// <summary>
        /// Returns true only when the connection works and at least one newer script folder exists.
        /// files maps each folder name to its script paths, sorted by version; on a failed
        /// connection it stays empty and currentVersion stays empty.
        /// </summary>
        public bool CheckNewVersion(out SortedList<string, IList<string>> files, out string currentVersion)
        {
            files = new SortedList<string, IList<string>>();
            currentVersion = string.Empty;

            if (!_dbCreator.TestConnection())
            {
                Logger.Write(Resource.ConnectionError);
                return false;
            }

            Logger.Write(Resource.InstallingVersionStart);
            currentVersion = _dbCreator.GetCurrentVersion();
            // GetCurrentVersion returns an empty string when the marker table has no row. The log
            // line is skipped then, and GetSQLiteScripts treats the empty version as a request to
            // install every folder.
            if (currentVersion != string.Empty)
            {
                Logger.Write(Resource.CurrentVersionDB, currentVersion);
            }

            files = ScriptFilesManager.GetSQLiteScripts(currentVersion);
            if (files == null || files.Count == 0)
            {
                Logger.Write(Resource.InstallingVersionIsLatest);
                RaiseFinishEvent();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Any exception from the upgrade, including the one rethrown after a rollback, is logged
        /// here and not passed on, so callers learn the outcome only from the events and the log.
        /// </summary>
        public void UpdateDb()
        {
            try
            {
                InternalUpdateDB();
            }
            catch (System.Exception ex)
            {
                Logger.Write(ex.Message);
                Logger.Write(ex.StackTrace);
            }
        }

        private void InternalUpdateDB()
        {
            SortedList<string, IList<string>> files;
            string currentVersion;

            if (!CheckNewVersion(out files, out currentVersion))
            {
                return;
            }

            // files is non-empty here and sorted by version, so Last().Key is the highest folder
            // name, the version the database will reach.
            RaiseInitializationEvent(files, currentVersion, files.Last().Key);

            using (IDbConnection connection = _dbCreator.CreateConnection())
            {
                string currentScript = string.Empty;

                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    Logger.Write(Resource.TransactionStart);
                    currentScript = string.Empty;
                    try
                    {
                        // One command object runs every statement and every version insert.
                        // SetVersionScript clears its parameters afterwards so the next folder's
                        // statements run without them.
                        using (var command = connection.CreateCommand())
                        {
                            foreach (var versionFiles in files)
                            {
                                RaiseNextVersionEvent(versionFiles.Key);
                                foreach (var fileName in versionFiles.Value)
                                {
                                    RaiseNextScriptEvent(versionFiles.Key, fileName);
                                    // Remembered so the catch block can log which file failed.
                                    currentScript = fileName;
                                    Logger.Write(Resource.InstallingFileScriptsStart, fileName);
                                    _dbCreator.ExecuteScript(command, ScriptFilesManager.GetFileText(fileName));
                                    Logger.Write(Resource.InstallingFileScriptsEnd);
                                }
                                // Written only after all of a folder's scripts succeed, so the
                                // stored version advances in whole folders.
                                _dbCreator.SetVersionScript(command, versionFiles.Key);
                            }
                        }
                        transaction.Commit();
                        Logger.Write(Resource.TransactionEnd);
                    }
                    catch (Exception e)
                    {
                        Logger.Write(Resource.InstallingScriptError, currentScript);
                        Logger.Write(e.Message);
                        Logger.Write(e.StackTrace);
                        Logger.Write(Resource.TransactionRollbackStart);
                        // Undoes every script and version row from this run, even those from
                        // folders that had completed, so the database keeps the version it had
                        // before.
                        transaction.Rollback();
                        Logger.Write(Resource.TransactionRollbackEnd);
                        RaiseFinishEvent();
                        // Passed up to UpdateDb, which logs it again and stops it there.
                        throw;
                    }
                }
            }

            Logger.Write(Resource.InstallingVersionEnd);
            RaiseFinishEvent();
        }

        private void RaiseInitializationEvent(SortedList<string, IList<string>> files, string currentVersion, string versionUpdate)
        {
            if (OnInitialization != null)
            {
                // Counts script files across all folders, matching one OnNextScript per file. For
                // example, folders 1.1 with 2 files and 1.2 with 3 files give a maximum of 5.
                var maximum = files.SelectMany(pair => pair.Value).Count();
                OnInitialization(this, new DbCreatorInitializationEventArgs(maximum, currentVersion, versionUpdate));
            }
        }

        private void RaiseNextScriptEvent(string version, string fileName)
        {
            if (OnNextScript != null)
                OnNextScript(this, new DbCreatorNextScriptEventArgs(version, fileName));
        }

        private void RaiseNextVersionEvent(string version)
        {
            // The script is empty because this event marks the start of a folder, not a file.
            if (OnNextVersion != null)
                OnNextVersion(this, new DbCreatorNextScriptEventArgs(version, string.Empty));
        }

        private void RaiseFinishEvent()
        {
            if (OnFinish != null)
                OnFinish(this, new System.EventArgs());
        }
    }
}
