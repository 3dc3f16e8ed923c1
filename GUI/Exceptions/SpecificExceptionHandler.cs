/*
 * Handlers for ExceptionManager's list that turn start-up failures into a final error dialog
 * followed by application shutdown. Each one checks the descriptor's type name by substring. When
 * it does not apply, it clears Handled and returns, so HandleException moves on to the next
 * handler.
 */
using System;
using System.Linq;
using System.Windows;
using GUI.CustomException;

namespace GUI.Exceptions
{
    /// <summary>
    /// Основной класс для отработки исключений
    /// </summary>
    public static class SpecificExceptionHandler
    {
        /// <summary>
        /// Метод для отработки нежелательных событий сбоя инициализации программы
        /// </summary>
        /// <param name="args">ошибка</param>
        public static void TargetInvocationExceptionHandler(ExceptionEventArgs args)
        {
            // Applies only to a TargetInvocationException with no inner descriptor; one that wraps
            // an inner exception is left for later handlers.
            if (!args.Exception.ExceptionTypeName.Contains("TargetInvocationException") || args.Exception.InnerException != null)
            {
                args.Handled = false;
                return;
            }

            ErrorWindow.ShowExceptionDialog(new BusinessLogicException("", new Exception(args.Exception.MessageException)));
            args.Handled = true;
            // Shutdown runs only after the modal dialog is closed.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Метод для отработки нежелательных событий сбоя инициализации программы
        /// </summary>
        public static void TypeInitializationExceptionHandler(ExceptionEventArgs args)
        {
            if (args.Exception.ExceptionTypeName.Contains("TypeInitializationException") == false)
            {
                args.Handled = false;
                return;
            }
            var baseException = GetBaseException(args.Exception);
            // The deepest inner descriptor decides the text: an SqlException at the bottom shows
            // the SQL error resource, and anything else shows the full chain.
            if (baseException != null && baseException.ExceptionTypeName.Contains("SqlException"))
            {
                ErrorWindow.ShowExceptionDialog(new BusinessLogicException(GUI.Resources.ExceptionResource.ErrorSql));
                args.Handled = true;
                Application.Current.Shutdown();
            }
            else
            {
                ErrorWindow.ShowExceptionDialog(args.Exception);
                args.Handled = true;
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Returns the innermost descriptor of the chain, the argument itself when it has no inner
        /// one, or null for null.
        /// </summary>
        private static ExceptionDescriptor GetBaseException(ExceptionDescriptor e)
        {
            if(e == null)
                return null;

            ExceptionDescriptor curEx = e;

            while (curEx.InnerException != null)
            {
                curEx = curEx.InnerException;
            }

            return curEx;
        }
    }
}
