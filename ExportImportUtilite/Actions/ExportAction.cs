using System.Threading;
using ExportImportUtilite.CustomEventArgs;
using ExportImportUtilite.ExportImportHelpers;
using ExportImportUtilite.Properties;

namespace ExportImportUtilite.Actions
{
    /// <summary>
    /// Класс, отвечающий за реализацию экспорта
    /// </summary>
    public class ExportAction : ActionBase
    {
        /// <summary>
        /// Конструктор класса операции
        /// </summary>
        /// <param name="sourceFile">Исходный файл</param>
        /// <param name="targetFile">Папка назначения</param>
        public ExportAction(string sourceFile, string targetFile)
        {
            SourceFile = sourceFile;
            TargetFile = targetFile;

            Title = Resources.ExportWindowTitle;
        }

        /// <summary>
        /// Переопределение метода выполнения операции
        /// </summary>
        protected override void PerformOperation(CancellationToken token)
        {
            // A new helper per run, so handlers from an earlier attempt are not attached to this
            // copy.
            var copyFileHelper = new CopyFileHelper();

            copyFileHelper.ProgressChanged += copyFileHelper_OnProgressChanged;

            // The token is passed to the copy, so cancelling stops the copy itself.
            copyFileHelper.Copy(SourceFile, TargetFile, token);
        }
    }
}
