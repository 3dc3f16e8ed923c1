// Stand-in for DevExpress.Xpf.Grid.TreeListNode (not served): a node of a TreeListControl with its data
// object (Content), parent, children and expanded and filtered states.
using System.Collections.Generic;

namespace DevExpress.Xpf.Grid
{
    public class TreeListNode
    {
        private readonly TreeListControl _owner;
        private bool _isExpanded;

        internal TreeListNode(TreeListControl owner, object content, TreeListNode parentNode, bool isExpanded)
        {
            _owner = owner;
            Content = content;
            ParentNode = parentNode;
            Level = parentNode == null ? 0 : parentNode.Level + 1;
            Nodes = new List<TreeListNode>();
            _isExpanded = isExpanded;
        }

        public object Content { get; private set; }

        public TreeListNode ParentNode { get; private set; }

        public List<TreeListNode> Nodes { get; private set; }

        public int Level { get; private set; }

        public bool HasChildren
        {
            get { return Nodes.Count > 0; }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded == value) return;
                _isExpanded = value;
                _owner.RefreshRows();
            }
        }

        internal void SetExpanded(bool isExpanded)
        {
            _isExpanded = isExpanded;
        }

        /// <summary>True when the current filter or search hides the node.</summary>
        public bool IsFiltered { get; internal set; }
    }
}
