using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Repository.Interfaces;
using JALTEVIK.ViewModels.Surveillance;

namespace JALTEVIK.ViewModels
{
    public class ViewModelFactory : IViewModelFactory
    {
        private readonly ISystemPerimeter _systemPerimeter;
        private readonly ISurveillanceGridManager _surveillanceGridManager;
        private readonly ISurveillanceSystemGridRepository _surveillanceSystemGridRepository;
        private readonly IRepositoryManager _repositoryManager;

        public ViewModelFactory(ISystemPerimeter systemPerimeter, ISurveillanceGridManager surveillanceGridManager,
            ISurveillanceSystemGridRepository surveillanceSystemGridRepository, IRepositoryManager repositoryManager)
        {
            _systemPerimeter = systemPerimeter;
            _surveillanceGridManager = surveillanceGridManager;
            _surveillanceSystemGridRepository = surveillanceSystemGridRepository;
            _repositoryManager = repositoryManager;
        }

        public ISurveillanceViewModel CreateSurveillanceViewModel()
        {
            var deviceTreeViewModel = new DeviceTreeViewModel(_systemPerimeter);
            deviceTreeViewModel.Load();
            return new SurveillanceViewModel(_surveillanceGridManager.OpenScreen(), _surveillanceGridManager,
                _surveillanceSystemGridRepository, deviceTreeViewModel, _repositoryManager);
        }
    }
}
