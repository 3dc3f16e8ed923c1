/*
 * Holds a busy indicator's caption and on/off flag. Each setter notifies bindings through
 * ObservableObject.Set, and only when the value actually changes.
 */
using GalaSoft.MvvmLight;

namespace JALTEVIK.ViewModels.Controls.Utils
{
    public class BusyIndicatorViewModel : ObservableObject, IBusyIndicatorViewModel
    {
        private string _title;
        private bool _isBusy;

        public string Title
        {
            get { return _title; }
            set { Set(ref _title, value); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(ref _isBusy, value); }
        }
    }
}
