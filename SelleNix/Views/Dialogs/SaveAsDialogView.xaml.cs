/*
 * Asks for a layout name and passes it to the view model's save-as command, closing on success. An
 * ArgumentException from that command opens a duplicate-name dialog. Confirming there renames the
 * current grid to the entered text and rewrites it. Declining closes this dialog too, unless the
 * user chose to go back, in which case it stays open for a new name.
 */
using System;
using System.Windows;
using System.Windows.Input;
using JALTEVIK.ViewModels;

namespace SelleNix.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SaveAsDialogView.xaml
    /// </summary>
    public partial class SaveAsDialogView
    {
		private readonly ISurveillanceViewModel _viewModel;

        public SaveAsDialogView(ISurveillanceViewModel viewModel)
        {
            InitializeComponent();

            // Prefilled default name that the user can accept or edit.
            ValueTextBox.Text = "Новая раскладка";

			_viewModel = viewModel;
        }

        private string _text;
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            Text = ValueTextBox.Text;

	        try
	        {
				// The ArgumentNullException catch must come before the ArgumentException one
				// because it derives from it. That exception is swallowed and the dialog stays
				// open.
				_viewModel.SaveAsSurveillanceGridCommand.Execute(Text);
                Close();
	        }
			catch(ArgumentNullException){}
			catch(ArgumentException)
	        {
				var dialog = new SaveAsDuplicateNameDialogView(Text, Application.Current.MainWindow);
				var dialogResult = dialog.ShowDialog();
				if (dialogResult == true)
				{
					_viewModel.CurrentSurveillanceGrid.Name = Text;
					_viewModel.RewriteSurveillanceGridCommand.Execute(_viewModel.CurrentSurveillanceGrid);
					Close();
				}
				else if (dialogResult == false)
				{
					if (!dialog.IsBackButtonPressed)
						Close();
				}
	        }
        }

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
			Close();
		}

        private void ValidationTextEdit_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
                return;
            // Escape restores the text box's previous value rather than closing the dialog.
            ValueTextBox.ReturnOldValue();
        }

        private void PART_CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
