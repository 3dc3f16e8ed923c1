using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.ViewModels
{
    /// <summary>
    /// Поток канала в дереве устройств
    /// </summary>
    public interface IStreamViewModel
    {
        string Name { get; }
        IStream StreamModel { get; }
    }
}
