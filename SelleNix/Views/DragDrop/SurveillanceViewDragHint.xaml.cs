/*
 * Visual hint shown while dragging a surveillance view; its code only loads the XAML layout.
 */
using JALTEVIK.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace SelleNix.Views.DragDrop
{
    /// <summary>
    /// Логика взаимодействия для SurveillanceViewDragHint.xaml
    /// </summary>
    public partial class SurveillanceViewDragHint : UserControl
    {
        public SurveillanceViewDragHint()
        {
            InitializeComponent();
        }
    }
}
