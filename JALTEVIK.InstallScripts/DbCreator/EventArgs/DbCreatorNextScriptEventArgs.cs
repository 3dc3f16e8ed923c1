/*
 * Names the version folder being processed and the script path; Script is empty when the event
 * marks a folder start.
 */
using System;

namespace JALTEVIK.InstallScripts.DbCreator.EventArgs
{
    public class DbCreatorNextScriptEventArgs : System.EventArgs
    {
        public string Version { get; private set; }
        public string Script { get; private set; }

        public DbCreatorNextScriptEventArgs(string version, string script)
        {
            Version = version;
            Script = script;
        }
    }
}
