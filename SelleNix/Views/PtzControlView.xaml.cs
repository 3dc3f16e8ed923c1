namespace SelleNix.Views
{
    /// <summary>
    /// Управление поворотной камерой выбранной ячейки (DataContext - PtzViewModel)
    /// </summary>
    public partial class PtzControlView
    {
        public PtzControlView()
        {
            InitializeComponent();
        }
    }
}
