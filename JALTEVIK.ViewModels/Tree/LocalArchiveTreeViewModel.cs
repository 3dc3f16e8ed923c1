/*
 * Builds a four-level tree for one archive day: device, channel, record type and single record. It
 * takes devices from the system perimeter and, when asked, removed devices too, and asks the
 * archive controller for each channel's events. Events are grouped by record type and sorted by
 * start time. Changing Date resets the export range to that whole day and rebuilds the tree.
 * GetSelectedNodes reads the check and selection state kept by NodeViewData to choose what is
 * played or exported.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using API;
using GalaSoft.MvvmLight;
using GUI.Client.Modules.ArchiveSystemTime.Data;
using GUI.UiCore;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive.Interfaces;

namespace JALTEVIK.ViewModels.Tree
{
    /// <summary>
    /// Дерево локального архива за день: устройство, канал, тип записи, запись
    /// </summary>
    public class LocalArchiveTreeViewModel : ObservableObject
    {
        private readonly ISystemPerimeter _systemPerimeter;
        private readonly IArchiveController _archiveController;
        private DateTime _date = DateTime.Today;
        private DateTime _exportStart = DateTime.Today;
        /// <summary>
        /// Defaults to the last second of today: midnight plus one day minus one second, so
        /// 23:59:59.
        /// </summary>
        private DateTime _exportEnd = DateTime.Today.AddDays(1).AddSeconds(-1);
        private bool _isAvi = true;

        /// <summary>
        /// Nodes stays empty until Load runs. Setting Date to today does not load, because _date
        /// already equals today and Set reports no change, so the caller must call Load itself.
        /// </summary>
        public LocalArchiveTreeViewModel(ISystemPerimeter systemPerimeter, IArchiveController archiveController)
        {
            _systemPerimeter = systemPerimeter;
            _archiveController = archiveController;
            Nodes = new ObservableCollection<NodeViewData>();
        }

        public ObservableCollection<NodeViewData> Nodes { get; private set; }

        /// <summary>
        /// true: в дереве и удалённые устройства, записи которых остались в архиве
        /// </summary>
        public bool IncludeRemovedDevices { get; set; }

        /// <summary>
        /// День архива; смена дня перестраивает дерево
        /// </summary>
        public DateTime Date
        {
            get { return _date; }
            set
            {
                // value.Date drops the time of day, so picking another time on the same day leaves
                // the export range and the tree untouched. Set returns true only when the day
                // really changes.
                if (Set(ref _date, value.Date))
                {
                    ExportStart = _date;
                    ExportEnd = _date.AddDays(1).AddSeconds(-1);
                    // IncludeRemovedDevices raises no change notice and does not reload by itself,
                    // so a change to it shows only after the next Load.
                    Load();
                }
            }
        }

        public DateTime ExportStart
        {
            get { return _exportStart; }
            set { Set(ref _exportStart, value); }
        }

        public DateTime ExportEnd
        {
            get { return _exportEnd; }
            set { Set(ref _exportEnd, value); }
        }

        /// <summary>
        /// Формат выгрузки: avi (true) или rva (false)
        /// </summary>
        public bool IsAvi
        {
            get { return _isAvi; }
            set { Set(ref _isAvi, value); }
        }

        public void Load()
        {
            Nodes.Clear();
            var from = Date;
            // The query spans the 24 hours from the day's midnight to the next midnight.
            var to = Date.AddDays(1);
            var devices = IncludeRemovedDevices
                ? _systemPerimeter.DeviceCollection.Concat(_systemPerimeter.RemovedDeviceCollection)
                : _systemPerimeter.DeviceCollection;
            foreach (var device in devices)
            {
                var deviceNode = new NodeViewData(device.Name, new DeviceNodeData(device));
                foreach (var channel in device.Channels)
                {
                    var events = _archiveController.GetEvents(channel.Id, from, to);
                    // Channels with no events get no node.
                    if (events.Count == 0) continue;
                    var channelNode = deviceNode.AddChild(new NodeViewData(channel.Name, new ChannelNodeData(channel, from, to)));
                    // Type groups are ordered by the enum's underlying values, not by their
                    // display names.
                    foreach (var group in events.GroupBy(e => e.RecordType).OrderBy(g => g.Key))
                    {
                        var typeNode = channelNode.AddChild(new NodeViewData(GetTypeName(group.Key),
                            new RecordTypeNodeData(channel, from, to, group.Key)));
                        foreach (var archiveEvent in group.OrderBy(e => e.StartTime))
                            typeNode.AddChild(new NodeViewData(string.Format("{0:HH:mm:ss} - {1:HH:mm:ss}",
                                archiveEvent.StartTime, archiveEvent.EndTime), new EventNodeData(archiveEvent)));
                    }
                }
                // A device with no channel that has records is left out of the tree.
                if (deviceNode.Children.Count > 0)
                    Nodes.Add(deviceNode);
            }
        }

        /// <summary>
        /// Выбранные для просмотра или выгрузки узлы: верхние отмеченные узлы (узел устройства
        /// заменяется его каналами), а без отметок — выделенный узел
        /// </summary>
        public List<NodeViewData> GetSelectedNodes()
        {
            var result = new List<NodeViewData>();
            CollectChecked(Nodes, result);
            // The selected node is used only when nothing is checked.
            if (result.Count == 0)
            {
                // Takes the first selected node in depth-first order.
                var selected = All(Nodes).FirstOrDefault(n => n.IsSelected);
                if (selected != null)
                    result.AddRange(selected.NodeData is DeviceNodeData ? selected.Children : new[] { selected }.AsEnumerable());
            }
            return result;
        }

        private static void CollectChecked(IEnumerable<NodeViewData> nodes, List<NodeViewData> result)
        {
            foreach (var node in nodes)
            {
                // A fully checked non-device node is taken whole and its descendants are not
                // visited. A device node, or a partly checked (null) node, is searched further,
                // and unchecked subtrees are skipped. Checking a device checks its channels as
                // well, so the channel nodes end up in the result.
                if (node.IsChecked == true && !(node.NodeData is DeviceNodeData))
                    result.Add(node);
                else if (node.IsChecked != false)
                    CollectChecked(node.Children, result);
            }
        }

        private static IEnumerable<NodeViewData> All(IEnumerable<NodeViewData> nodes)
        {
            // Lazy pre-order walk: each node comes before its descendants.
            return nodes.SelectMany(n => new[] { n }.Concat(All(n.Children)));
        }

        private static string GetTypeName(RecordEventType type)
        {
            switch (type)
            {
                case RecordEventType.Alarm: return "Тревога";
                case RecordEventType.MoveDetection: return "Детектор движения";
                case RecordEventType.Ordinary: return "Запись по расписанию";
                case RecordEventType.ManualRecord: return "Ручная запись";
                case RecordEventType.ExternalClient: return "Внешний клиент";
                // Any other enum value, present or future, falls here.
                default: return "Другие записи";
            }
        }
    }
}
