/*
 * Holds the recording schedules read from the repository, the selected schedule and the open day
 * within it, and exposes each day as a bindable property. The open day is remembered as an index,
 * so switching schedules reopens the same day: SelectedSchedule re-raises the eight day properties
 * and then reselects Day(_selectedDayIndex). Adding and deleting go through the repository at
 * once, while SaveCommand writes the whole collection. Other view models bind to the Schedules
 * collection, so it is created once and only changed in place.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using JALTEVIK.BusinessLogic.Archive;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Repository;
using JALTEVIK.ViewModels.Archive.Interface;

namespace JALTEVIK.ViewModels.Archive
{
    /// <summary>
    /// Расписания записи. Добавление и удаление сразу записываются в базу данных, названия,
    /// интервалы и праздничные дни — по команде сохранения.
    /// </summary>
    public class SchedulesViewModel : ViewModelBase, ISchedulesViewModel
    {
        /// <summary>
        /// Название нового расписания; при совпадении добавляется номер
        /// </summary>
        public const string NewScheduleName = "Новое расписание";

        private readonly ScheduleRepository _scheduleRepository;
        private ObservableCollection<Schedule> _schedules;
        private ISchedule _selectedSchedule;
        private IDailySchedule _selectedDailySchedule;
        /// <summary>
        /// Position of the open day in DailySchedules; it starts at 0 (Monday) and changes only
        /// when a day of the current schedule is selected.
        /// </summary>
        private int _selectedDayIndex;

        public SchedulesViewModel(ScheduleRepository scheduleRepository)
        {
            _scheduleRepository = scheduleRepository;
            AddScheduleCommand = new RelayCommand(AddSchedule);
            // Writes every schedule in the collection, not just the selected one.
            SaveCommand = new RelayCommand(() => _scheduleRepository.Save(Schedules));
        }

        /// <summary>
        /// Расписания читаются из базы данных при первом обращении
        /// </summary>
        public ObservableCollection<Schedule> Schedules
        {
            get
            {
                if (_schedules == null)
                {
                    _schedules = new ObservableCollection<Schedule>(_scheduleRepository.GetAll());
                    // Selecting the first schedule here also fills the day properties; if the
                    // repository returns no schedules, the selection stays null.
                    SelectedSchedule = _schedules.FirstOrDefault();
                }
                return _schedules;
            }
        }

        /// <summary>
        /// Смена расписания оставляет открытым тот же день
        /// </summary>
        public ISchedule SelectedSchedule
        {
            get { return _selectedSchedule; }
            set
            {
                // Set returns false for an unchanged value, so reassigning the same schedule
                // raises nothing and keeps the current day object.
                if (!Set(ref _selectedSchedule, value)) return;
                RaisePropertyChanged(() => MondaySchedule);
                RaisePropertyChanged(() => TuesdaySchedule);
                RaisePropertyChanged(() => WednesdaySchedule);
                RaisePropertyChanged(() => ThursdaySchedule);
                RaisePropertyChanged(() => FridaySchedule);
                RaisePropertyChanged(() => SaturdaySchedule);
                RaisePropertyChanged(() => SundaySchedule);
                RaisePropertyChanged(() => HolidaySchedule);
                // Example: with Thursday open (index 3), choosing another schedule opens that
                // schedule's Thursday; a null schedule gives a null day.
                SelectedDailySchedule = Day(_selectedDayIndex);
            }
        }

        public IDailySchedule SelectedDailySchedule
        {
            get { return _selectedDailySchedule; }
            set
            {
                // A null day, or a day from outside the current schedule, is still stored but
                // leaves the remembered index unchanged.
                if (value != null && _selectedSchedule != null && _selectedSchedule.DailySchedules.Contains(value))
                    _selectedDayIndex = _selectedSchedule.DailySchedules.IndexOf(value);
                Set(ref _selectedDailySchedule, value);
            }
        }

        public IDailySchedule MondaySchedule { get { return Day(0); } }
        public IDailySchedule TuesdaySchedule { get { return Day(1); } }
        public IDailySchedule WednesdaySchedule { get { return Day(2); } }
        public IDailySchedule ThursdaySchedule { get { return Day(3); } }
        public IDailySchedule FridaySchedule { get { return Day(4); } }
        public IDailySchedule SaturdaySchedule { get { return Day(5); } }
        public IDailySchedule SundaySchedule { get { return Day(6); } }
        /// <summary>
        /// Indexes 0 to 6 are Monday to Sunday; the holiday day sits at Schedule.HolidayIndex.
        /// </summary>
        public IDailySchedule HolidaySchedule { get { return Day(Schedule.HolidayIndex); } }

        public ICommand AddScheduleCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }

        public bool IsScheduleUsedInSystem(long id)
        {
            return _scheduleRepository.IsUsed(id);
        }

        /// <summary>
        /// Встроенное и используемое каналами расписание не удаляется
        /// </summary>
        public void DeleteScheduleById(long id)
        {
            var schedule = Schedules.FirstOrDefault(s => s.Id == id);
            // Unknown ids, permanent schedules and schedules the repository reports as used are
            // skipped silently, and the caller gets no result.
            if (schedule == null || schedule.IsPermanent || IsScheduleUsedInSystem(id)) return;
            _scheduleRepository.Delete(id);
            Schedules.Remove(schedule);
            // If the removed schedule was selected, selection moves to the first remaining
            // schedule, or to null when none remain.
            if (SelectedSchedule == schedule)
                SelectedSchedule = Schedules.FirstOrDefault();
        }

        /// <summary>
        /// Сравнение с учётом регистра; само расписание (тот же номер) не считается
        /// </summary>
        public bool IsScheduleNameUsed(long id, string name)
        {
            return Schedules.Any(x => x.Id != id && x.Name == name);
        }

        private void AddSchedule()
        {
            var name = NewScheduleName;
            // Passing 0 as id excludes only a schedule with Id 0 from the check. Example: if
            // NewScheduleName and NewScheduleName + " 2" are taken, the loop stops at " 3".
            for (var i = 2; IsScheduleNameUsed(0, name); i++)
                name = NewScheduleName + " " + i;
            // The repository stores the schedule and returns it; only then does it join the
            // collection and become selected.
            var schedule = _scheduleRepository.Add(name);
            Schedules.Add(schedule);
            SelectedSchedule = schedule;
        }

        private IDailySchedule Day(int index)
        {
            // The index is not range-checked, so it must be valid for the schedule's
            // DailySchedules.
            return _selectedSchedule == null ? null : _selectedSchedule.DailySchedules[index];
        }
    }
}
