namespace JALTEVIK.BusinessLogic.Repository.Interfaces
{
    public interface IRepositoryManager
    {
    }
}
