using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace SelleNix
{
    /// <summary>
    /// Поиск в визуальном дереве
    /// </summary>
    public static class VisualHelper
    {
        /// <summary>
        /// Все потомки типа T в визуальном дереве, сверху вниз
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
                yield break;
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var match = child as T;
                if (match != null)
                    yield return match;
                foreach (var descendant in FindVisualChildren<T>(child))
                    yield return descendant;
            }
        }
    }
}
