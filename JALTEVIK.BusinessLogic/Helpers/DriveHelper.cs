using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JALTEVIK.BusinessLogic.Helpers
{
    /// <summary>
    /// Сведения о дисках и папках: свободное место, размер, право на запись
    /// </summary>
    public static class DriveHelper
    {
        /// <summary>
        /// Свободное место (байт) на готовых локальных дисках; ключ — корень диска («C:\»)
        /// </summary>
        public static IDictionary<string, long> GetFreeSpaceOnDrives()
        {
            return DriveInfo.GetDrives()
                .Where(drive => drive.DriveType == DriveType.Fixed && drive.IsReady)
                .ToDictionary(drive => drive.RootDirectory.FullName, drive => drive.AvailableFreeSpace);
        }

        /// <summary>
        /// Свободное место (байт) на диске, где лежит путь
        /// </summary>
        public static long GetFreeSpaceOnDrive(string path)
        {
            return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path))).AvailableFreeSpace;
        }

        /// <summary>
        /// Объём (байт) диска, где лежит путь
        /// </summary>
        public static long GetTotalSpaceOnDrive(string path)
        {
            return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path))).TotalSize;
        }

        /// <summary>
        /// Можно ли создать файл в папке (пробный файл сразу удаляется)
        /// </summary>
        public static bool IsDirectoryWritable(string path)
        {
            try
            {
                var probe = Path.Combine(path, Guid.NewGuid().ToString("N") + ".tmp");
                using (File.Create(probe, 1, FileOptions.DeleteOnClose))
                {
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Пуста ли папка (нет ни файлов, ни вложенных папок); несуществующая папка считается пустой
        /// </summary>
        public static bool IsFolderEmpty(string path)
        {
            return !Directory.Exists(path) || !Directory.EnumerateFileSystemEntries(path).Any();
        }

        /// <summary>
        /// Лежит ли файл в папке или в её вложенных папках (регистр не учитывается)
        /// </summary>
        public static bool IsInFolder(string file, string folder)
        {
            var prefix = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(file).StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Суммарный размер (байт) файлов папки вместе с вложенными
        /// </summary>
        public static long FolderSize(string path)
        {
            if (!Directory.Exists(path))
                return 0;
            return new DirectoryInfo(path).EnumerateFiles("*", SearchOption.AllDirectories).Sum(file => file.Length);
        }
    }
}
