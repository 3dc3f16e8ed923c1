/*
 * Holds one cell of a surveillance layout: its grid position, the channel shown and its display
 * options. The channel is fixed at construction. A new cell defaults to the second stream and
 * keeps the aspect ratio.
 */
using JALTEVIK.Entities.DeviceOriented;

namespace JALTEVIK.BusinessLogic
{
    /// <summary>
    /// Ячейка раскладки наблюдения. Новая ячейка показывает дополнительный поток в исходных пропорциях.
    /// </summary>
    public class SurveillanceCell : ISurveillanceCell
    {
        public SurveillanceCell(int gridPosition, IChannel channel)
        {
            GridPosition = gridPosition;
            Channel = channel;
            StreamType = StreamTypes.SecondStream;
            KeepAspectRatio = true;
        }

        public long GridPosition { get; set; }
        public IChannel Channel { get; private set; }
        public StreamTypes StreamType { get; set; }
        public bool KeepAspectRatio { get; set; }
    }
}
