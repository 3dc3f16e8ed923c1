/*
 * Runs an export on a thread-pool task. It takes the builder's event list, packs each event in
 * turn, and collects the created paths and per-event exceptions, then raises Finished. Stop
 * requests cancellation, which takes effect before the next event.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace JALTEVIK.BusinessLogic.Archive.ArchivePackBuilder
{
    /// <summary>
    /// Распорядитель выгрузки архива: ведёт строителя по событиям в фоновом потоке
    /// </summary>
    public class ArchivePackDirector
    {
        private CancellationTokenSource _cancellation;

        /// <summary>
        /// Созданные файлы последней выгрузки
        /// </summary>
        public List<string> PackedFiles { get; private set; } = new List<string>();

        /// <summary>
        /// Ошибки последней выгрузки (файлы, которые не удалось выгрузить)
        /// </summary>
        public List<Exception> Errors { get; private set; } = new List<Exception>();

        /// <summary>
        /// Выгрузка закончена (успешно, с ошибками или остановлена)
        /// </summary>
        public event EventHandler Finished;

        public Task ExportAsync(LocalArchivePackingBuilderBase builder)
        {
            // A new token and new lists are made for each export and captured locally, so a later
            // export never mixes into an earlier one's results.
            var cancellation = _cancellation = new CancellationTokenSource();
            var packed = PackedFiles = new List<string>();
            var errors = Errors = new List<Exception>();
            return Task.Run(() =>
            {
                try
                {
                    foreach (var archiveEvent in builder.BuildEvents())
                    {
                        // Cancellation is checked only before each event, so the copy in progress
                        // runs to the end.
                        if (cancellation.IsCancellationRequested) break;
                        try
                        {
                            packed.Add(builder.PackEvent(archiveEvent));
                        }
                        catch (Exception e)
                        {
                            // A failing event is recorded and the loop continues with the next
                            // one.
                            errors.Add(e);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Exceptions from BuildEvents itself land here, and they end the export.
                    errors.Add(e);
                }
                // Finished is raised on the worker thread after success, errors or cancellation.
                Finished?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Stop()
        {
            _cancellation?.Cancel();
        }
    }
}
