namespace JALTEVIK.BusinessLogic.Repository.Interfaces
{
    public interface IRepository<T>
    {
    }
}
