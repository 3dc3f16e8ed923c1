/*
 * Carries a run's setup data: the total script count for progress, the version stored before the
 * run, and the highest version to be installed.
 */
using System;

namespace JALTEVIK.InstallScripts.DbCreator.EventArgs
{
    public class DbCreatorInitializationEventArgs : System.EventArgs
    {
        public int Maximum { get; private set; }
        public string Version { get; private set; }
        public string VersionUpdate { get; private set; }

        public DbCreatorInitializationEventArgs(int maximum, string version, string versionUpdate)
        {
            Maximum = maximum;
            Version = version;
            VersionUpdate = versionUpdate;
        }
    }
}
