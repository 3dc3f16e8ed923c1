using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.BusinessLogic
{
    /// <summary>
    /// Ячейка раскладки наблюдения: канал в позиции сетки
    /// </summary>
    public interface ISurveillanceCell
    {
        /// <summary>
        /// Позиция в сетке, слева направо и сверху вниз, начиная с 0
        /// </summary>
        long GridPosition { get; set; }

        IChannel Channel { get; }

        /// <summary>
        /// Поток, который показывает ячейка
        /// </summary>
        StreamTypes StreamType { get; set; }

        /// <summary>
        /// Сохранять исходные пропорции кадра
        /// </summary>
        bool KeepAspectRatio { get; set; }
    }
}
