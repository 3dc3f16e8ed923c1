/*
 * Copies a source file over an existing target in 1 MiB chunks and raises ProgressChanged with the
 * percentage copied after each chunk. A non-empty target is first moved to an "_old" backup beside
 * it. If the token is cancelled between chunks, the partial copy is removed and the backup moved
 * back; for an empty target the partial file is simply deleted. OperationCanceledException is then
 * thrown.
 */
using System;
using System.IO;
using System.Threading;
using ExportImportUtilite.CustomEventArgs;

namespace ExportImportUtilite.ExportImportHelpers
{
    public class CopyFileHelper
    {
        #region events
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        #endregion

        #region public functions
        public void Copy(string sourceFile, string targetFile, CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                token.ThrowIfCancellationRequested();
            }

            byte[] buffer = new byte[1048576];
            FileInfo info = new FileInfo(targetFile);
            // FileInfo.Length throws FileNotFoundException for a missing file, so the target must
            // already exist; an empty one is not backed up.
            var isTargetFileEmpty = info.Length == 0;
            // FileShare.ReadWrite lets the source be read while another process still has it open
            // for writing.
            using (FileStream inStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                long flength = inStream.Length;

                // For "data.db" this gives "data_old.db"; with no dot in the name, LastIndexOf
                // returns -1 and Insert throws.
                string backupFile = targetFile.Insert(targetFile.LastIndexOf('.'), "_old");
                if (!isTargetFileEmpty)
                {
                    BackUp(targetFile, backupFile);
                }

                using (FileStream outStream = new FileStream(targetFile, FileMode.Create, FileAccess.Write))
                {
                    long fTotalBytesRead = 0;
                    int fReadBytes = 0;
                    while ((fReadBytes = inStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        fTotalBytesRead += fReadBytes;

                        // For a 3 MiB source the first chunk gives 1048576 * 100 / 3145728 ≈ 33.3;
                        // an empty source never enters the loop, so flength is never zero here.
                        double fpercent = ((fTotalBytesRead * 100.0) / flength);

                        outStream.Write(buffer, 0, fReadBytes);
                        OnProgressChanged(new ProgressChangedEventArgs(fpercent));
                        if (token.IsCancellationRequested)
                        {
                            // Both streams are closed first so that no handle stays open on the
                            // target while it is deleted or replaced.
                            outStream.Close();
                            inStream.Close();
                            if (isTargetFileEmpty)
                            {
                                File.Delete(targetFile);
                            }
                            else
                            {
                                Rollback(targetFile, backupFile);
                            }
                            // The exception carries this token, so a task started with the same
                            // token ends Canceled rather than Faulted.
                            token.ThrowIfCancellationRequested();
                        }
                    }
                }
            }
        }
        #endregion

        #region private functions
        private void BackUp(string sourceFile, string backupFile)
        {
            if (File.Exists(backupFile))
            {
                // File.Move fails when the destination exists, so only the latest backup is kept.
                File.Delete(backupFile);
            }
            File.Move(sourceFile, backupFile);
        }

        private void Rollback(string sourceFile, string backupFile)
        {
            // The partial target goes first for the same reason, then the backup takes back the
            // original name.
            File.Delete(sourceFile);
            File.Move(backupFile, sourceFile);
        }

        private string GenerateBackupFileName(string backupFile)
        {
            int fileNo = 0;
            string extension = Path.GetExtension(backupFile);
            while (File.Exists(backupFile))
            {
                if (fileNo == 0)
                {
                    backupFile = backupFile.Replace(extension, "(" + ++fileNo + ")" + extension);
                }
                else
                {
                    backupFile = backupFile.Replace("(" + fileNo + ")" + extension,
                        "(" + ++fileNo + ")" + extension);
                }
            }

            return backupFile;
        }
        #endregion

        #region protected functions
        protected virtual void OnProgressChanged(ProgressChangedEventArgs e)
        {
            EventHandler<ProgressChangedEventArgs> handler = ProgressChanged;
            if (handler != null) handler(this, e);
        }
        #endregion
    }
}
