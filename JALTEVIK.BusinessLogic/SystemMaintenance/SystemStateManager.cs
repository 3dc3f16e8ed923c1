/*
 * Loads saved window states from settings rows whose names start with "WindowState.", keyed by the
 * rest of the name. LoadWindowsStates builds a fresh dictionary and swaps it in only at the end,
 * so a failure midway leaves the previous states in place.
 */
using System.Collections.Generic;
using JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces;
using JALTEVIK.Data;

namespace JALTEVIK.BusinessLogic.SystemMaintenance
{
    /// <summary>
    /// Сохранённые состояния окон: строки таблицы settings с именем WindowState.&lt;окно&gt;
    /// </summary>
    public class SystemStateManager : ISystemStateManager
    {
        public const string WindowStatePrefix = "WindowState.";

        public SystemStateManager()
        {
            WindowsStates = new Dictionary<string, string>();
        }

        /// <summary>
        /// Состояние по имени окна (без префикса), как оно сохранено
        /// </summary>
        public IDictionary<string, string> WindowsStates { get; private set; }

        public void LoadWindowsStates()
        {
            var states = new Dictionary<string, string>();
            using (var connection = Database.OpenConnection())
            using (var command = Database.CreateCommand(connection, "select name, value from settings where substr(name, 1, @p0) = @p1",
                WindowStatePrefix.Length, WindowStatePrefix))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                    states[reader.GetString(0).Substring(WindowStatePrefix.Length)] = reader.IsDBNull(1) ? null : reader.GetString(1);
            }
            WindowsStates = states;
        }
    }
}
