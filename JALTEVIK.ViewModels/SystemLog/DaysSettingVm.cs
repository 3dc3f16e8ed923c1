/*
 * Holds a day count stored in SettingsTable under a key and default given by the subclass. The
 * first read of Days calls Reset, which parses the stored text or falls back to the default.
 * Writing Days marks the value as loaded, so an unsaved edit stays until Reset rereads the value
 * or Save writes it and raises SaveEvent.
 */
using System;
using System.Globalization;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using JALTEVIK.BusinessLogic.SystemMaintenance;

namespace JALTEVIK.ViewModels.SystemLog
{
    /// <summary>
    /// Число дней, хранимое в таблице settings под заданным ключом; читается при первом обращении
    /// </summary>
    public abstract class DaysSettingVm : ObservableObject, IDaysSettingVm
    {
        private readonly string _key;
        private readonly int _defaultDays;
        private int _days;
        /// <summary>
        /// Becomes true on the first write of Days, including the write inside Reset.
        /// </summary>
        private bool _loaded;

        protected DaysSettingVm(string key, int defaultDays)
        {
            _key = key;
            _defaultDays = defaultDays;
            SaveCommand = new RelayCommand(Save);
        }

        public int Days
        {
            get
            {
                if (!_loaded)
                    Reset();
                return _days;
            }
            set
            {
                // Set before Set(...) raises its notification, so a listener that reads Days does
                // not start Reset again.
                _loaded = true;
                Set(ref _days, value);
            }
        }

        /// <summary>
        /// Сохраняет настройку и вызывает SaveEvent
        /// </summary>
        public ICommand SaveCommand { get; private set; }

        public event EventHandler SaveEvent;

        /// <summary>
        /// Отбросить несохранённые изменения
        /// </summary>
        public void Reset()
        {
            int days;
            // Missing or non-numeric text gives the default; a stored "abc", for example, yields
            // defaultDays.
            Days = int.TryParse(SettingsTable.Get(_key), out days) ? days : _defaultDays;
        }

        private void Save()
        {
            // Written with invariant culture, so the stored text is plain digits.
            SettingsTable.Set(_key, Days.ToString(CultureInfo.InvariantCulture));
            var handler = SaveEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
