/*
 * Drives the alarm window. Each message from the alarm message service is put at the top of the
 * event list, and its channels are opened in a lazily created surveillance grid. ShowRequested is
 * then raised. Messages are marshalled to the synchronization context captured in the constructor,
 * so the list and grid change on the creating thread when such a context exists. Close closes
 * every cell through the grid and clears the list but keeps the grid object for reuse.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.BusinessLogic.RuleService;
using JALTEVIK.ViewModels.Surveillance;

namespace JALTEVIK.ViewModels.AlarmWindow
{
    public class AlarmWindowVm : IAlarmWindowVm
    {
        private readonly ISurveillanceGridManager _gridManager;
        private readonly ISurveillanceSystemGridRepository _systemGridRepository;
        private readonly ISystemPerimeter _systemPerimeter;
        private readonly IRepositoryManager _repositoryManager;
        private readonly IArchiveManager _archiveManager;
        private readonly SynchronizationContext _context;
        private ISurveillanceViewModel _surveillanceViewModel;

        public event EventHandler ShowRequested;

        public AlarmWindowVm(ISurveillanceGridManager gridManager, ISurveillanceSystemGridRepository systemGridRepository,
            ISystemPerimeter systemPerimeter, IRepositoryManager repositoryManager, IArchiveManager archiveManager,
            IAlarmWindowMessageService alarmWindowMessageService)
        {
            _gridManager = gridManager;
            _systemGridRepository = systemGridRepository;
            _systemPerimeter = systemPerimeter;
            _repositoryManager = repositoryManager;
            _archiveManager = archiveManager;
            AlarmEvents = new ObservableCollection<AlarmEventViewModel>();
            // Тревоги приходят из потоков правил; сетка и список меняются в потоке, создавшем модель.
            _context = SynchronizationContext.Current;
            alarmWindowMessageService.MessageReceived += (sender, message) =>
            {
                // If no context was captured, or the call is already on it, the alarm is shown
                // synchronously on the calling thread. Otherwise it is posted and runs later on
                // the context.
                if (_context == null || _context == SynchronizationContext.Current)
                    ShowAlarm(message);
                else
                    _context.Post(state => ShowAlarm(message), null);
            };
        }

        /// <summary>
        /// Сетка тревожного окна не хранится (экран -1)
        /// </summary>
        public ISurveillanceViewModel SurveillanceViewModel
        {
            get
            {
                // Created on first access with screen number -1 and its own device tree. ShowAlarm
                // and Close share this single instance.
                return _surveillanceViewModel ?? (_surveillanceViewModel = new SurveillanceViewModel(-1, _gridManager,
                    _systemGridRepository, new DeviceTreeViewModel(_systemPerimeter), _repositoryManager, _archiveManager));
            }
        }

        public ObservableCollection<AlarmEventViewModel> AlarmEvents { get; private set; }

        public void ShowAlarm(AlarmWindowMessage message)
        {
            // Inserting at index 0 keeps the newest alarm first.
            AlarmEvents.Insert(0, new AlarmEventViewModel
            {
                Time = message.Time, EventType = message.EventType, RuleName = message.RuleName, UserName = message.UserName
            });
            var grid = SurveillanceViewModel;
            // Channels that already have a cell are skipped, so a repeated alarm on the same
            // channel does not add a second cell.
            foreach (var channel in message.Channels.Where(ch => grid.SurveillanceCellViewModelCollection.All(c => c.SurveillanceCellModel.Channel != ch)))
            {
                try
                {
                    // An OverflowException from any of these three calls ends the loop. Channels
                    // after the one that did not fit get no cell, but ShowRequested is still
                    // raised below.
                    var position = grid.GetFirstFreePosition();
                    grid.CheckChangeNextSheme(true, position);
                    grid.AddSurveillanceCell(new SurveillanceCell(position, channel));
                }
                catch (OverflowException)
                {
                    // Сетка заполнена: тревога остаётся в списке без ячейки.
                    break;
                }
            }
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list, even if subscribers change in between.
            var handler = ShowRequested;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void Close()
        {
            // ShowAlarm always creates the grid, so a null grid means no alarm has been shown and
            // the list is already empty.
            if (_surveillanceViewModel == null)
                return;
            // ToList takes a snapshot of the cells so the loop does not enumerate the collection
            // that CloseCell works on.
            foreach (var cell in _surveillanceViewModel.SurveillanceCellViewModelCollection.ToList())
                _surveillanceViewModel.CloseCell(cell);
            AlarmEvents.Clear();
        }
    }
}
