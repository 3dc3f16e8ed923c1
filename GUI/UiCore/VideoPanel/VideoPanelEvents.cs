using System;
using System.Collections.Generic;
using System.Windows;
using JALTEVIK.Controls.Utils;
using JALTEVIK.Controls.VideoControls.MediaSourcePlayer;

namespace GUI.UiCore.VideoPanel
{
    /// <summary>
    /// Видеопанель ячеек
    /// </summary>
    public interface IVideoPanel
    {
        IMainWindowMediator Mediator { get; }

        /// <summary>
        /// Ячейки по порядку: индекс — номер ячейки с 0
        /// </summary>
        List<IVideoControl> VideoControls { get; }

        void DropNodes(List<NodeViewData> nodes, int cellNumber = -1);
    }

    public delegate void MaximumSizeEventHandler(object sender, MaximumSizeRoutedEventArgs e);

    /// <summary>
    /// Ячейка развёрнута на всю видеопанель или восстановлена
    /// </summary>
    public class MaximumSizeRoutedEventArgs : RoutedEventArgs
    {
        public MaximumSizeRoutedEventArgs(RoutedEvent routedEvent, bool isMaximum) : base(routedEvent)
        {
            IsMaximum = isMaximum;
        }

        public bool IsMaximum { get; private set; }
    }

    public delegate void SynchronizeEventHandler(object sender, SynchronizeRoutedEventArgs e);

    /// <summary>
    /// Запрос синхронизации ячеек на время
    /// </summary>
    public class SynchronizeRoutedEventArgs : RoutedEventArgs
    {
        public SynchronizeRoutedEventArgs(RoutedEvent routedEvent, DateTime time) : base(routedEvent)
        {
            Time = time;
        }

        public DateTime Time { get; private set; }
    }
}
