using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using ExportImportUtilite.CustomEventArgs;
using ExportImportUtilite.ExportImportHelpers;
using ExportImportUtilite.Properties;

namespace ExportImportUtilite.Actions
{
    /// <summary>
    /// Класс, отвечающий за реализацию импорта
    /// </summary>
    internal class ImportAction : ActionBase
    {
        private readonly string _mainProgramPath;

        /// <summary>
        /// Конструктор класса операции
        /// </summary>
        /// <param name="sourceFile">Исходный файл</param>
        /// <param name="targetFile">Папка назначения</param>
        /// <param name="mainProgramPath">Путь к главной программе, завершения которой операция дожидается</param>
        public ImportAction(string sourceFile, string targetFile, string mainProgramPath)
        {
            SourceFile = sourceFile;
            TargetFile = targetFile;
            _mainProgramPath = mainProgramPath;

            Title = Resources.ImportWindowTitle;
        }

        /// <summary>
        /// Переопределение метода выполнения операции
        /// </summary>
        protected override void PerformOperation(CancellationToken token)
        {
            // Если есть запущенные процессы (имя процесса - имя файла программы)
            var process = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(_mainProgramPath)).FirstOrDefault(x => string.Equals(x.MainModule.FileName,
                    _mainProgramPath));
            // Ожидание закрытия процесса приложения 
            if (process != null && !process.WaitForExit(ProcessTimeout))
            {
                // A wait that ends because of a cancel is reported as an abort, not as a timeout.
                if (token.IsCancellationRequested)
                {
                    OnOperationAborted(new ActionEventArgs(OperationStatuses.AbortedByUser,
                        Resources.AbortedByUserText));
                    IsDoNotContinueTask = true;
                    return;
                }

                OnOperationFinished(new ActionEventArgs(OperationStatuses.Timeout, Resources.TimeoutText));

                // Marks this run as not to be continued, so it does not carry on after the
                // timeout; it is cleared below once the program has exited.
                IsDoNotContinueTask = true;

                return;
            }

            IsDoNotContinueTask = false;

            // A new helper per run, so a retry does not attach a second progress handler to an old
            // one.
            var fastCopyHelper = new CopyFileHelper();
            fastCopyHelper.ProgressChanged += copyFileHelper_OnProgressChanged;

            fastCopyHelper.Copy(SourceFile, TargetFile, token);
        }
    }
}
