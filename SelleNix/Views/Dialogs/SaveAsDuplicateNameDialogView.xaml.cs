/*
 * Dialog shown when a layout name already exists, with three outcomes. Ok sets DialogResult to
 * true. Cancel sets false with IsBackButtonPressed false, and Back sets false with
 * IsBackButtonPressed true, so callers tell Cancel from Back by the flag. The parameterless
 * constructor leaves both the message and the owner unset.
 */
using System.Windows;

namespace SelleNix.Views.Dialogs
{
    public partial class SaveAsDuplicateNameDialogView
    {
        public SaveAsDuplicateNameDialogView()
        {
            InitializeComponent();
        }

        public bool IsBackButtonPressed { get; set; }

        public SaveAsDuplicateNameDialogView(string name, Window owner)
        {
            InitializeComponent();
            Owner = owner;
            MesageTextBlock.Text = string.Format("Раскладка с именем {0} уже существует.", name);
        }

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            IsBackButtonPressed = false;
            Close();
        }

        private void BackButton_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            IsBackButtonPressed = true;
            Close();
        }
    }
}
