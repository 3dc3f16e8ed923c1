// Stand-in for DevExpress.Xpf.Bars menu customization actions (not served): an action run on a menu
// before it opens; RemoveBarItemAndLinkAction removes the item of the given name.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Bars
{
    public interface IControllerAction
    {
        void Execute(DependencyObject context);
    }

    /// <summary>The actions run on a menu before it opens.</summary>
    public class BarManagerActionCollection : Collection<IControllerAction>
    {
    }

    public class RemoveBarItemAndLinkAction : IControllerAction
    {
        public string ItemName { get; set; }

        /// <summary>Removes the items named ItemName from the menu (an ItemsControl).</summary>
        public void Execute(DependencyObject context)
        {
            var menu = context as ItemsControl;
            if (menu == null) return;
            foreach (var item in menu.Items.OfType<FrameworkElement>().Where(i => i.Name == ItemName).ToList())
                menu.Items.Remove(item);
        }
    }
}
