/*
 * Modal question prompt whose text, title and button captions come from the constructor. OK sets
 * DialogResult to true and Cancel sets it to false before closing, so the caller of ShowDialog
 * reads the user's choice from the result.
 */
using System.Windows;
using JALTEVIK.ViewModels;

namespace SelleNix.Views.Dialogs
{
    /// <summary>
    /// Логика взаимодействия для QuestionDialogView.xaml
    /// </summary>
    public partial class QuestionDialogView
    {

        public QuestionDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null or whitespace caption collapses its button. Omitting the middle text gives a
        /// two-button prompt, and an empty cancel text leaves only OK.
        /// </summary>
        public QuestionDialogView(string text, string title, string confirmBtnText, string cancelBtnText, string middleStateBtnText = null)
            : this()
        {
            QuestTextBlock.Text = text;
            this.Title = title;
            OkButton.Content = confirmBtnText;
            CancelButton.Content = cancelBtnText;
            // The middle caption is assigned even when null; the check below then hides the
            // button.
            MiddleStateButton.Content = middleStateBtnText;
            if (string.IsNullOrWhiteSpace(middleStateBtnText))
            {
                MiddleStateButton.Visibility = Visibility.Collapsed;
            }

            if (string.IsNullOrWhiteSpace(cancelBtnText))
            {
                CancelButton.Visibility = Visibility.Collapsed;
            }
        }

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            
            this.Close();
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            
            this.Close();
        }
    }
}
