/*
 * Modal error window that presents an ExceptionDescriptor chain. The static ShowExceptionDialog
 * overloads move to the UI thread, build the window and show it; the constructor starts collapsed
 * and fills the text from the root descriptor. The inner and outer buttons move CurrentException
 * along the InnerException chain, and RefreshExceptionInfo redraws after each move. When the root
 * type derives from BusinessLogicException, its Information is kept in info. Then only messages
 * are shown and copied, without types and stack traces.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows;
using DevExpress.Xpf.Core;
using GUI.CustomException;
using GUI.Resources;
using JALTEVIK.BusinessLogic.Security;

namespace GUI.Exceptions
{
    /// <summary>
    /// Логика взаимодействия для ErrorWindow.xaml
    /// </summary>
    public partial class ErrorWindow : DXWindow
    {
        /// <summary>
        /// Empty unless the root descriptor's type derives from BusinessLogicException; a non-empty
        /// value switches the display and copy text to message-only mode.
        /// </summary>
        private string info = "";
        private ExceptionDescriptor RootException;
        /// <summary>
        /// RootException stays fixed; CurrentException is the descriptor now shown and always lies
        /// on the chain reached from RootException through InnerException.
        /// </summary>
        private ExceptionDescriptor CurrentException;

        private ErrorWindow(ExceptionDescriptor e)
        {
            InitializeComponent();
            // Collapses before the descriptor is applied, so the window opens in its compact
            // 130-unit form.
            HideFullInfo();
            RootException = CurrentException = e;
            // Both branches make the show/hide button visible; the check matters for its side
            // effect of filling info, which RefreshExceptionInfo reads next.
            if (IsBusinessLogicExtendedException(e))
            {
                BusinessLogicExtendedExceptionThrowed();
            }
            else
            {
                SomeExceptionThrowed();
            }
            RefreshExceptionInfo();
        }
		
        /// <summary>
        /// Свернуть расширенную информацию об ошибке
        /// </summary>
        public void HideFullInfo()
        {
            Height = 130;
            grInfo.Visibility = grBottomButtons.Visibility = Visibility.Collapsed;
            btnShowHideFullInfo.Content = ExceptionResource.ErrorWindow_ErrorInfo;
        }

        public static void ShowExceptionDialog(Exception e)
        {
            ShowExceptionDialog(new ExceptionDescriptor(e));
        }

        public static void ShowExceptionDialog(ExceptionDescriptor e)
        {
            // AppDomain.UnhandledException may arrive on a worker thread: the window is created on
            // the UI thread, which waits for it.
            var application = Application.Current;
            if (application != null && !application.Dispatcher.CheckAccess())
            {
                application.Dispatcher.Invoke(new Action(() => ShowExceptionDialog(e)));
                return;
            }
            var errorWindow = new ErrorWindow(e);
            try
            {
                // Any exception from assigning the owner is swallowed, so the dialog still shows,
                // just without an owner.
                errorWindow.Owner = Application.Current.MainWindow;
            }
            catch
            { }
            // ShowDialog blocks until the window closes, so callers continue only after the user
            // dismisses it.
            errorWindow.ShowDialog();
        }

        public static void ShowExceptionDialog(ExceptionEventArgs args)
        {
            ShowExceptionDialog(args.Exception);
            // Marking the exception handled stops ExceptionManager.HandleException from trying
            // later handlers.
            args.Handled = true;
        }

        /// <summary>
        ///     Является ли ошибка наследником BusinessLogicException
        /// </summary>
        private bool IsBusinessLogicExtendedException(ExceptionDescriptor e)
        {
            if(e == null || e.ExceptionType == null)
                return false;

            Type type = e.ExceptionType;

            // Walks the base-type chain up to object; for example ArgumentNullException,
            // ArgumentException, SystemException, Exception never matches, while any subclass of
            // BusinessLogicException does.
            while (type != typeof(object))
            {
                if (type == typeof(BusinessLogicException))
                {
                    info = e.Information;
                    return true;
                }
                type = type.BaseType;
            }
            return false;
        }


        private void BusinessLogicExtendedExceptionThrowed()
        {
            btnShowHideFullInfo.Visibility = Visibility.Visible;
        }

        private void SomeExceptionThrowed()
        {
            btnShowHideFullInfo.Visibility = Visibility.Visible;
        }

        private void RefreshExceptionInfo()
        {
            var text = "";
            // With business information only the message is shown; otherwise the message, full
            // type name and stack trace are separated by blank lines.
            if (info != null && info.Length > 0)
            {
                text = string.Format("{0}", CurrentException.MessageException);
            }
            else
            {
                text = string.Format("{0}\r\n\r\n{1}\r\n\r\n{2}", CurrentException.MessageException, 
                                                                CurrentException.ExceptionTypeName,
                                                                CurrentException.StackTraceException);
                
            }
            
            txtInfo.Text = text;
            btnInner.IsEnabled = CurrentException.InnerException != null;
            // Outer is enabled whenever the shown descriptor is not the root, compared by
            // reference.
            btnOuter.IsEnabled = CurrentException != RootException;
            lblMessage.Text = RootException.MessageException;
        }

        private void btnInner_Click(object sender, EventArgs e)
        {
            if (CurrentException.InnerException != null)
            {
                CurrentException = CurrentException.InnerException;
                RefreshExceptionInfo();
            }
        }

        private void btnOuter_Click(object sender, EventArgs e)
        {
            if (CurrentException != RootException)
            {
                ExceptionDescriptor outerException = RootException;
                // Finds the parent of CurrentException by scanning from the root, since
                // descriptors hold no back link; the loop ends because CurrentException is on that
                // chain.
                while (outerException.InnerException != CurrentException)
                {
                    outerException = outerException.InnerException;
                }
                CurrentException = outerException;
                RefreshExceptionInfo();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnTerminate_Click(object sender, EventArgs e)
        {
            // Kills the process at once, skipping normal application shutdown.
            Process.GetCurrentProcess().Kill();
        }


        private void btnShowHideFullInfo_Click(object sender, EventArgs e)
        {
            if (grInfo.Visibility == Visibility.Visible)
            {
                HideFullInfo();
                return;
            }

            Height = 460;
            btnShowHideFullInfo.Content = ExceptionResource.ErrorWindow_ErrorInfoHide;
            grInfo.Visibility = grBottomButtons.Visibility = Visibility.Visible;
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            var fullInfo = GetFullInfo();
            // Clipboard calls need an STA thread; RunInSta runs the copy on a new STA thread if
            // the caller is not one.
            ThreadApartmentCall.RunInSta(
                () => {
                    Clipboard.SetDataObject(fullInfo);
                });
        }

        /// <summary>
        /// Составляет полное описание ошибки со всеми всеми вложенностями
        /// </summary>
        private string GetFullInfo()
        {
            var sb = new StringBuilder();
            // Header lines: local time, current account name and machine name, then the body.
            sb.AppendFormat("{0}\r\n", DateTime.Now);

            sb.AppendFormat("{0}\r\n", AccountHelper.CurrentUserIdentityName);
            sb.AppendFormat("{0}\r\n", Environment.MachineName);

            // Business errors contribute the shown descriptor's message plus info; other errors
            // list every descriptor from the root down, whichever one is displayed.
            if (info != null && info.Length > 0)
            {
                sb.AppendFormat("MESSAGE: \r\n{0}\r\n", CurrentException.MessageException);
                sb.AppendFormat("INFORMATION: \r\n{0}\r\n", info);
            }
            else
            {
                ExceptionDescriptor curEx = RootException;
                while (curEx != null)
                {
                    sb.AppendFormat("EXCEPTION TYPE: {0}\r\n", curEx.ExceptionTypeName);
                    sb.AppendFormat("MESSAGE: \r\n{0}\r\n", curEx.MessageException);
                    sb.AppendFormat("STACK TRACE: \r\n{0}\r\n\r\n", curEx.StackTraceException);
                    curEx = curEx.InnerException;
                }
            }

            return sb.ToString();
        }
    }
}
