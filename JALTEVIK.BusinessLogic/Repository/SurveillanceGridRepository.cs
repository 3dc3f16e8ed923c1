using System.Collections.Generic;
using JALTEVIK.BusinessLogic.Repository.Interfaces;

namespace JALTEVIK.BusinessLogic.Repository
{
    /// <summary>
    /// Сохранённые (именованные) раскладки наблюдения в порядке сохранения
    /// </summary>
    public class SurveillanceGridRepository : IRepository<ISurveillanceGrid>
    {
        private readonly ISystemPerimeter _systemPerimeter;
        private readonly IRepository<IGridScheme> _gridSchemeRepository;

        public SurveillanceGridRepository(ISystemPerimeter systemPerimeter, IRepository<IGridScheme> gridSchemeRepository)
        {
            _systemPerimeter = systemPerimeter;
            _gridSchemeRepository = gridSchemeRepository;
        }

        public IEnumerable<ISurveillanceGrid> GetAll()
        {
            return SurveillanceGridStore.Read(_systemPerimeter, _gridSchemeRepository.GetAll(), "screen_number is null");
        }

        public void Add(ISurveillanceGrid item)
        {
            item.Id = SurveillanceGridStore.Write(item, 0, null, 0);
        }

        public void Update(ISurveillanceGrid item)
        {
            SurveillanceGridStore.Write(item, item.Id, null, 0);
        }

        public void Remove(ISurveillanceGrid item)
        {
            SurveillanceGridStore.Delete(item.Id);
        }
    }
}
