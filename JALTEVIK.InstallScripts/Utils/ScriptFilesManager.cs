/*
 * Finds the upgrade scripts on disk. Each subfolder of SQLiteScripts beside the application is
 * named after a version and holds that version's scripts. Folders are ordered as version numbers,
 * those up to and including the current version are dropped, and each remaining folder's files are
 * listed in path order.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace JALTEVIK.InstallScripts.Utils
{
    class ScriptFilesManager
    {
        /// <summary>
        /// Parses both names with Version, so a folder name that is not a valid version makes the
        /// sort throw.
        /// </summary>
        private static readonly IComparer<string> VersionComparer = Comparer<string>.Create((a, b) => new Version(a).CompareTo(new Version(b)));

        public static SortedList<string, IList<string>> GetSQLiteScripts(string version)
        {
            string path = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "SQLiteScripts");
            return GetFiles(path, version);
        }

        private static SortedList<string, IList<string>> GetFiles(string path, string version)
        {
            SortedList<string, IList<string>> scriptFiles = new SortedList<string, IList<string>>(VersionComparer);
            DirectoryInfo dir = new DirectoryInfo(path);
            DirectoryInfo[] dirs = dir.GetDirectories();
            // Folders sort as version numbers, so "1.9" comes before "1.10".
            SortedList<string, string> folders = new SortedList<string, string>(VersionComparer);

            foreach (DirectoryInfo subDir in dirs)
            {
                folders.Add(subDir.Name, subDir.FullName);
            }

            int i = 0;
            // When the stored version is blank or matches no folder name, every folder is kept.
            // For example, folders 1.0, 1.1 and 1.2 with version 1.1 give index 2, so only 1.2
            // remains.
            if (!string.IsNullOrWhiteSpace(version) && folders.ContainsKey(version))
                i = folders.IndexOfKey(version) + 1;

            foreach (var folder in System.Linq.Enumerable.Skip(folders, i))
            {
                scriptFiles.Add(folder.Key, GetFiles(folder.Value));
            }

            return scriptFiles;
        }

        private static IList<string> GetFiles(string path)
        {
            DirectoryInfo dir = new DirectoryInfo(path);
            // Keyed by full path in default string order, which sets the order scripts run within
            // a folder; only the keys are returned.
            SortedList<string, string> files = new SortedList<string, string>();

            foreach (FileInfo file in dir.GetFiles())
            {
                files.Add(file.FullName, null);
            }

            return files.Keys;
        }

        public static string GetFileText(string filePath)
        {
            // The whole file comes back as one string for ExecuteScript to split into statements.
            using (var sr = new StreamReader(filePath, System.Text.Encoding.Default))
            {
                return sr.ReadToEnd();
            }
        }
    }
}
