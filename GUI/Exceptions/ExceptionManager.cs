using System;
using System.Collections;
using System.Windows.Threading;

namespace GUI.Exceptions
{
    /// <summary>
    /// Класс который обрабатывает возникающие в программе необработанные исключения
    /// </summary>
    public static class ExceptionManager
    {
        /// <summary>
        /// Синхронизированный список обработчиков событий
        /// </summary>
        private static ArrayList handlers;

        /// <summary>
        /// Статический конструктор и регистрация обработчика событий
        /// </summary>
		static ExceptionManager()
		{
		    // Synchronized wrapper, so each add, insert and remove takes a lock.
		    handlers = ArrayList.Synchronized( new ArrayList());
		    // This handler always marks the exception handled. Handlers added later with
		    // AddTailHandler run only if it throws; AddHeadHandler puts one ahead of it.
		    // The lambda loads the window type only when an exception reaches the tail.
		    AddTailHandler(args => ErrorWindow.ShowExceptionDialog(args)); //registering the default exception handler
		}

        /// <summary>
        /// Добавление обработчика в начало списка
        /// </summary>
		public static void AddHeadHandler(ExceptionHandler handler)
		{
		    if (handler==null)
		    {
		        throw new ArgumentNullException("handler");
		    }
		    handlers.Insert(0, handler);
		}

        /// <summary>
        /// Добавление обработчика в конец списка
        /// </summary>
        public static void AddTailHandler(ExceptionHandler handler)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }
            handlers.Add(handler);
        }

        /// <summary>
        /// Удаление обработчика из списка
        /// </summary>
        public static void RemoveHandler(ExceptionHandler handler)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }
            // Removes the first equal delegate only. A handler that is not in the list is ignored.
            handlers.Remove(handler);
        }

        /// <summary>
        /// Метод обработки исключения
        /// </summary>
        /// <param name="e">исключения</param>
        public static void HandleException(Exception e)
        {
            var args = new ExceptionEventArgs(e);
            // Calls handlers in list order until one sets Handled. If none does, nothing more
            // happens.
            foreach (ExceptionHandler handler in handlers)
            {
                handler(args);
                if (args.Handled)
                {
                    return;
                }
            }
            
        }

        /// <summary>
        /// Обработчик для событий генерируемых AppDomain.CurrentDomain.UnhandledException
        /// </summary>
		public static void Domain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
		{
		    // ExceptionObject need not be an Exception. Other objects are wrapped, and null gets a
		    // generic message.
		    if (args.ExceptionObject is Exception)
		    {
                HandleException((Exception)args.ExceptionObject);
		    }
		    else
		    {
                HandleException(new Exception(args.ExceptionObject == null ? GUI.Resources.ExceptionResource.UnknownExceptionOccured : args.ExceptionObject.ToString()));
		    }
		}

        /// <summary>
        /// Обработчик для событий генерируемых Application.Current.DispatcherUnhandledException
        /// </summary>
        public static void Application_ThreadException(object sender, DispatcherUnhandledExceptionEventArgs args)
        {
            HandleException(args.Exception);
            // Marks the dispatcher exception handled so the application keeps running.
            args.Handled = true;
        }
    }
}
