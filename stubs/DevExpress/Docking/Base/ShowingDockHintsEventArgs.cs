// Stand-in for DevExpress.Xpf.Docking.Base dock hints (not served): the guides shown while a panel is
// dragged and the event that may hide some of them. The stand-in panels are not dragged, so the manager
// raises the event only through RaiseShowingDockHints.
using System;
using System.Collections.Generic;

namespace DevExpress.Xpf.Docking.Base
{
    public enum DockGuide
    {
        Left,
        Top,
        Right,
        Bottom,
        Center
    }

    public delegate void ShowingDockHintsEventHandler(object sender, ShowingDockHintsEventArgs e);

    public class ShowingDockHintsEventArgs : EventArgs
    {
        private readonly HashSet<DockGuide> _hidden = new HashSet<DockGuide>();

        public void Hide(DockGuide guide)
        {
            _hidden.Add(guide);
        }

        public bool IsHidden(DockGuide guide)
        {
            return _hidden.Contains(guide);
        }
    }
}
