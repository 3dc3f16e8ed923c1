using System;
using System.IO;
using System.Linq;
using JALTEVIK.Data;
using JALTEVIK.InstallScripts.DbCreator;

namespace Tests.Installer
{
    /// <summary>
    /// Test database made by the installer's own code from the shipped SQLiteScripts folders.
    /// Test classes that use it (or JALTEVIK.Data.Database.Path) belong in [Collection("Database")].
    /// </summary>
    public static class TestDatabase
    {
        /// <summary>Guards the current directory and the scripts folder while the installer runs.</summary>
        public static readonly object Lock = new object();

        /// <summary>
        /// Creates JalteVik.sqlite in a new temp folder, points Database.Path at it and returns its path.
        /// </summary>
        public static string Create()
        {
            var folder = Path.Combine(Path.GetTempPath(), "jaltevik-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            RunInstaller(folder);
            Database.Path = Path.Combine(folder, Database.FileName);
            var newest = Directory.GetDirectories(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SQLiteScripts")).Select(Path.GetFileName).Max();
            using (var entities = new JalteVikEntities())
                if (entities.markers.Select(m => m.version).LastOrDefault() != newest)
                    throw new InvalidOperationException("The installer did not reach version " + newest + ": a script failed.");
            return Database.Path;
        }

        /// <summary>Runs the installer's update as MainViewModel does, with the database in the given folder.</summary>
        internal static DbCreatorContext RunInstaller(string folder, Action<DbCreatorContext> subscribe = null)
        {
            lock (Lock)
            {
                var previous = Environment.CurrentDirectory;
                Environment.CurrentDirectory = folder;
                try
                {
                    var context = new DbCreatorContext(new SQLiteDbCreator());
                    subscribe?.Invoke(context);
                    context.UpdateDb();
                    return context;
                }
                finally
                {
                    Environment.CurrentDirectory = previous;
                }
            }
        }
    }
}
