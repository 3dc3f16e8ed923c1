/*
 * Carries an action's outcome to the view model and window. The window branches on ActionStatus to
 * choose a message box and a retry path, and shows Message as the box's text.
 */
using System;
using ExportImportUtilite.Actions;

namespace ExportImportUtilite.CustomEventArgs
{
    public class ActionEventArgs : EventArgs
    {
        public string Message { get; set; }

        public OperationStatuses ActionStatus { get; set; }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="actionStatus">Статус выполнения общей операции</param>
        /// <param name="message">Сообщение</param>
        public ActionEventArgs(OperationStatuses actionStatus, string message)
        {
            ActionStatus = actionStatus;
            Message = message;
        }
    }
}
