using System.Windows.Controls;

namespace SelleNix.Controls
{
    /// <summary>
    /// Список сохранённых раскладок
    /// </summary>
    public class SavedGridsListBox : ListBox
    {
        /// <summary>
        /// Выделить раскладку и прокрутить к ней; null снимает выделение
        /// </summary>
        public void ScrollToItem(object item)
        {
            SelectedItem = item;
            if (item != null)
                ScrollIntoView(item);
        }
    }
}
