// The node of the archive tree. Its namespace is the one the GUI library's files name
// (GUI.UiCore.NodeViewData); it lives in this assembly because the tree of JALTEVIK.Controls builds
// it and the GUI library, which references JALTEVIK.Controls, consumes it.
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;

namespace GUI.UiCore
{
    /// <summary>
    /// Узел дерева архива: название, данные узла и вложенные узлы
    /// </summary>
    public class NodeViewData : ObservableObject
    {
        private bool _isExpanded;
        private bool _isSelected;
        private bool? _isChecked = false;

        public NodeViewData(string name, object nodeData)
        {
            Name = name;
            NodeData = nodeData;
            Children = new ObservableCollection<NodeViewData>();
        }

        public string Name { get; private set; }

        /// <summary>
        /// Данные узла: устройство, канал, тип записи или событие архива
        /// </summary>
        public object NodeData { get; private set; }

        public NodeViewData Parent { get; private set; }

        public ObservableCollection<NodeViewData> Children { get; private set; }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(ref _isExpanded, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(ref _isSelected, value); }
        }

        /// <summary>
        /// Отметка узла: отмечает или снимает отметку со всех вложенных узлов; null — отмечена часть
        /// </summary>
        public bool? IsChecked
        {
            get { return _isChecked; }
            set { SetChecked(value, true, true); }
        }

        public NodeViewData AddChild(NodeViewData child)
        {
            child.Parent = this;
            Children.Add(child);
            return child;
        }

        private void SetChecked(bool? value, bool toChildren, bool toParent)
        {
            if (_isChecked == value) return;
            _isChecked = value;
            RaisePropertyChanged(() => IsChecked);
            if (toChildren && value.HasValue)
                foreach (var child in Children)
                    child.SetChecked(value, true, false);
            if (toParent && Parent != null)
            {
                var states = Parent.Children.Select(c => c._isChecked).Distinct().ToList();
                Parent.SetChecked(states.Count == 1 ? states[0] : null, false, true);
            }
        }
    }
}
