using System.Windows;
using System.Windows.Media;

namespace JALTEVIK.Utils.VisualHelpers
{
    public static class VisualChildExtensions
    {
        /// <summary>
        /// Первый потомок типа T в визуальном дереве (поиск в глубину); null, если его нет
        /// </summary>
        public static T FindVisualChild<T>(this DependencyObject parent) where T : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var found = child as T ?? child.FindVisualChild<T>();
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
