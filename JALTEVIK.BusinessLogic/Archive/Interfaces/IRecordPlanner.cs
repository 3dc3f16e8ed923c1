namespace JALTEVIK.BusinessLogic.Archive.Interfaces
{
    public interface IRecordPlanner
    {
    }
}
