/*
 * Starts a local archive export and reports when it finishes. Initialization must come first,
 * since both export paths hand the stored perimeter, and for fragments the archive controller, to
 * the builders. Start picks a path by the runtime type of its argument. A time range over tree
 * nodes becomes a PackInfo of collected events, while a fragment request becomes a
 * PackInfoFragments. Each path sets IsDownloadFragement and passes its builder to
 * Director.ExportAsync. RaiseFinishExport raises OnFinishExport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GUI.Client;
using GUI.Client.Modules.ArchiveSystemTime.Data;
using JALTEVIK.BusinessLogic;
using JALTEVIK.BusinessLogic.Archive.ArchivePackBuilder;
using JALTEVIK.BusinessLogic.Archive.Interfaces;
using JALTEVIK.Controls.TabControl.TabCommandControls;

namespace GUI.Helpers
{
    public class LocalArchiveDowloadedHelper
        :
        ArchiveDowloadedBase, IDownloadArhive
    {
        private ISystemPerimeter _systemPerimeter;
        private IArchiveController _archiveController;

        public void Initialization(ISystemPerimeter systemPerimeter, IArchiveController archiveController)
        {
            _systemPerimeter = systemPerimeter;
            _archiveController = archiveController;
        }

        public event EventHandler OnFinishExport;

        public void Start(DownloadArhiveBase info)
        {
            // Any other DownloadArhiveBase subtype, or null, is rejected with ArgumentException.
            if (info is DownloadArhiveInfo)
                StartInternal((DownloadArhiveInfo)info);
            else if (info is DownloadArhiveInfoByFragment)
                StartInternal((DownloadArhiveInfoByFragment)info);
            else
                throw new ArgumentException("info");
        }

        /// <summary>
        /// The explicit interface implementation routes IDownloadArhive.Stop to the inherited Stop.
        /// </summary>
        void IDownloadArhive.Stop()
        {
            base.Stop();
        }

        public bool IsLocalArchive
        {
            get { return true; }
        }

        private void StartInternal(DownloadArhiveInfo info)
        {
            IsDownloadFragement = false;
            // The format string is avi when info.IsAvi is set and rva otherwise.
            var pack = new PackInfo()
                       {
                           ArchiveEvents = GetEvents(info.Nodes, info.Start, info.End),
                           OutputDirectory = info.Path,
                           OutputFormat = info.IsAvi ? "avi" : "rva",
                           CreateNewFileIfExist = true,
                       };

            Director.ExportAsync(new LocalArchivePackingBuilderSimple(pack, _systemPerimeter));
        }

        private void StartInternal(DownloadArhiveInfoByFragment info)
        {
            IsDownloadFragement = true;
            var pack = new PackInfoFragments()
                       {
                           IdChannels = info.IdChannels,
                           ExportArchiveMode = info.Mode,
                           OutputDirectory = info.Path,
                           CreateNewFileIfExist = true,
                           PackFragments = info.Fragments,
                       };
            Director.ExportAsync(new LocalArchivePackingBuilderFragment(pack, _systemPerimeter, _archiveController));

        }

        protected override void RaiseFinishExport()
        {
            // The null check avoids invoking an event with no subscribers.
            if (OnFinishExport != null)
                OnFinishExport(this, new EventArgs());
        }

        /// <summary>
        /// Collects the archive events to export in node order, keyed by Id with the first
        /// occurrence kept. A node may contribute through both branches below. For example, two
        /// nodes on the same channel over the same range return the same events, and each Id is
        /// added only once.
        /// </summary>
        private List<IArchiveEvent> GetEvents(
            IEnumerable<GUI.UiCore.NodeViewData> nodes,
            DateTime start, DateTime end)
        {

            var list = new List<IArchiveEvent>();
            foreach (var node in nodes)
            {
                var export = node.NodeData as IExportEventFiles;
                if (export != null)
                {

                    var channel = export.Channel;
                    if (channel != null)
                    {
                        var events = new List<IArchiveEvent>();
                        // Record-type nodes narrow the intersection by their video type; other
                        // exportable nodes call the overload without a video type.
                        if (export is RecordTypeNodeData)
                            events = Client.Helpers.EventFileIntersection.ExecuteIntersection(channel.Id, start, end,
                                ((RecordTypeNodeData)export).VideoType);
                        else
                            events = Client.Helpers.EventFileIntersection.ExecuteIntersection(channel.Id, start, end);

                        foreach (var ev in events)
                            if (list.ToArray().All(e => e.Id != ev.Id))
                                list.Add(ev);

                    }
                }
                var nodeDataPlay = node.NodeData as INodeDataPlay;
                if (nodeDataPlay != null)
                {
                    // A playable node adds its own event only when it has a non-blank path and a
                    // StopTime, and its Id is not already listed.
                    if (string.IsNullOrWhiteSpace(nodeDataPlay.Path) == false)
                    {
                        if (nodeDataPlay.StopTime != null)
                        {
                            if (list.ToArray().All(e => e.Id != nodeDataPlay.Event.Id))
                                list.Add(nodeDataPlay.Event);
                        }
                    }
                }
            }

            return list;
        }

    }
}
