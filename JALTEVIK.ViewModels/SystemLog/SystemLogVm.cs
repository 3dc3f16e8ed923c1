/*
 * Shows rows read straight from the system_log table and exports chosen rows to a CSV file.
 * StartSearch opens a connection for each search and replaces Records with rows ordered by time.
 * Stored time text is converted with DbTime, and event numbers are turned into labels. The date
 * filter starts on today, from midnight to the next midnight. Export writes a header plus the
 * given rows, quoting fields where needed, and reports file errors as false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.BusinessLogic.SystemLog;
using JALTEVIK.Data;

namespace JALTEVIK.ViewModels.SystemLog
{
    public class SystemLogVm : ObservableObject, ISystemLogVm
    {
        /// <summary>
        /// Fields are separated by semicolons, and Csv quotes any field that contains one.
        /// </summary>
        private const string CsvSeparator = ";";
        private bool _isDateTimeFilterEnabled = true;
        private DateTime _startDateTime = DateTime.Today;
        /// <summary>
        /// The default range covers today: the query's &lt;= also includes rows exactly at the next
        /// midnight.
        /// </summary>
        private DateTime _endDateTime = DateTime.Today.AddDays(1);

        public SystemLogVm(ISystemLogSettingVm systemLogSettingVm)
        {
            SystemLogSettingVm = systemLogSettingVm;
            Records = new ObservableCollection<SystemLogRecord>();
            StartSearchCommand = new RelayCommand(StartSearch);
        }

        public string Title
        {
            get { return "Системный журнал"; }
        }

        public ISystemLogSettingVm SystemLogSettingVm { get; private set; }

        public ObservableCollection<SystemLogRecord> Records { get; private set; }

        public bool IsDateTimeFilterEnabled
        {
            get { return _isDateTimeFilterEnabled; }
            set { Set(ref _isDateTimeFilterEnabled, value); }
        }

        public DateTime StartDateTime
        {
            get { return _startDateTime; }
            set { Set(ref _startDateTime, value); }
        }

        public DateTime EndDateTime
        {
            get { return _endDateTime; }
            set { Set(ref _endDateTime, value); }
        }

        public ICommand StartSearchCommand { get; private set; }

        /// <summary>
        /// Записи таблицы system_log за период (при включённом фильтре по времени) в порядке времени
        /// </summary>
        private void StartSearch()
        {
            Records.Clear();
            // With @p0 = 0 the time condition is skipped, so turning the filter off returns every
            // row even though the dates are still bound.
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection,
                "select time, event_type, user_name, parameters from system_log where @p0 = 0 or (time >= @p1 and time <= @p2) order by time",
                IsDateTimeFilterEnabled ? 1 : 0, DbTime.ToDb(StartDateTime), DbTime.ToDb(EndDateTime)))
            using (var reader = command.ExecuteReader())
            {
                // Time is read as text; a NULL user name or parameters value becomes null.
                while (reader.Read())
                    Records.Add(new SystemLogRecord
                    {
                        Time = DbTime.FromDb(reader.GetString(0)),
                        EventText = EventText((SystemLogEventTypes)reader.GetInt64(1)),
                        UserName = reader.IsDBNull(2) ? null : reader.GetString(2),
                        Parameters = reader.IsDBNull(3) ? null : reader.GetString(3)
                    });
            }
        }

        private static string EventText(SystemLogEventTypes eventType)
        {
            switch (eventType)
            {
                case SystemLogEventTypes.Start: return "Запуск системы";
                case SystemLogEventTypes.Stop: return "Остановка системы";
                case SystemLogEventTypes.SdkError: return "Ошибка SDK";
                case SystemLogEventTypes.ExternalClientAlarm: return "Тревога внешнего клиента";
                case SystemLogEventTypes.RecordFolderUnavailable: return "Папка записи недоступна";
                // Unlisted types show the enum member name, or the plain number if no member has
                // that value.
                default: return eventType.ToString();
            }
        }

        public bool ExportSystemLog(string fileName, List<object> rows)
        {
            // The header comes first, then only the rows that are SystemLogRecord, in the given
            // order; other objects are skipped. Time is written as day.month.year with a 24-hour
            // clock.
            var lines = new[] { Csv("Время", "Событие", "Пользователь", "Параметры") }.Concat(rows.OfType<SystemLogRecord>()
                .Select(r => Csv(r.Time.ToString("dd.MM.yyyy HH:mm:ss"), r.EventText, r.UserName, r.Parameters)));
            // Only I/O and access errors become false; any other exception thrown by the write,
            // such as one for an invalid path argument, propagates to the caller.
            try
            {
                // Encoding.UTF8 writes a byte order mark before the text.
                File.WriteAllLines(fileName, lines, Encoding.UTF8);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Поля с разделителем, кавычками или переводом строки берутся в кавычки
        /// </summary>
        private static string Csv(params string[] fields)
        {
            // A null field becomes empty. A field with a separator, quote or line break is wrapped
            // in quotes with inner quotes doubled, so a"b becomes "a""b", while abc stays as it
            // is.
            return string.Join(CsvSeparator, fields.Select(f => f == null ? string.Empty
                : f.IndexOfAny(new[] { ';', '"', '\r', '\n' }) < 0 ? f : "\"" + f.Replace("\"", "\"\"") + "\""));
        }
    }
}
