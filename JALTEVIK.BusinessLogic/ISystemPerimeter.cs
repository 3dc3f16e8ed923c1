namespace JALTEVIK.BusinessLogic
{
    public interface ISystemPerimeter
    {
    }
}
