using System;
using System.Collections.ObjectModel;
using System.Linq;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.ViewModels.Surveillance;

namespace JALTEVIK.ViewModels.AlarmWindow
{
    public class AlarmWindowVm : IAlarmWindowVm
    {
        private readonly ISurveillanceGridManager _gridManager;
        private readonly ISurveillanceSystemGridRepository _systemGridRepository;
        private readonly ISystemPerimeter _systemPerimeter;
        private readonly IRepositoryManager _repositoryManager;
        private ISurveillanceViewModel _surveillanceViewModel;

        public event EventHandler ShowRequested;

        public AlarmWindowVm(ISurveillanceGridManager gridManager, ISurveillanceSystemGridRepository systemGridRepository,
            ISystemPerimeter systemPerimeter, IRepositoryManager repositoryManager)
        {
            _gridManager = gridManager;
            _systemGridRepository = systemGridRepository;
            _systemPerimeter = systemPerimeter;
            _repositoryManager = repositoryManager;
            AlarmEvents = new ObservableCollection<AlarmEventViewModel>();
        }

        /// <summary>
        /// Сетка тревожного окна не хранится (экран -1)
        /// </summary>
        public ISurveillanceViewModel SurveillanceViewModel
        {
            get
            {
                return _surveillanceViewModel ?? (_surveillanceViewModel = new SurveillanceViewModel(-1, _gridManager,
                    _systemGridRepository, new DeviceTreeViewModel(_systemPerimeter), _repositoryManager));
            }
        }

        public ObservableCollection<AlarmEventViewModel> AlarmEvents { get; private set; }

        public void ShowAlarm(IChannel channel, AlarmEventType eventType, DateTime time)
        {
            var name = channel.CoupledDevice == null ? channel.Name : channel.CoupledDevice.Name + " - " + channel.Name;
            AlarmEvents.Insert(0, new AlarmEventViewModel { Time = time, ChannelName = name, EventType = eventType });
            var grid = SurveillanceViewModel;
            if (grid.SurveillanceCellViewModelCollection.All(c => c.SurveillanceCellModel.Channel != channel))
            {
                try
                {
                    var position = grid.GetFirstFreePosition();
                    grid.CheckChangeNextSheme(true, position);
                    grid.AddSurveillanceCell(new SurveillanceCell(position, channel));
                }
                catch (OverflowException)
                {
                    // Сетка заполнена: тревога остаётся в списке без ячейки.
                }
            }
            var handler = ShowRequested;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void Close()
        {
            if (_surveillanceViewModel == null)
                return;
            foreach (var cell in _surveillanceViewModel.SurveillanceCellViewModelCollection.ToList())
                _surveillanceViewModel.CloseCell(cell);
            AlarmEvents.Clear();
        }
    }
}
