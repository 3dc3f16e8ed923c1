/*
 * Wraps an NLog logger named "JALTEVIK" and writes every message at Info level.
 */
using NLog;

namespace JALTEVIK.Utils.Logger
{
    /// <summary>
    /// Журнал приложения поверх NLog.
    /// </summary>
    public class Logger
    {
        private readonly NLog.Logger _logger;

        public Logger()
        {
            _logger = LogManager.GetLogger("JALTEVIK");
        }

        public void WriteLog(string message)
        {
            _logger.Info(message);
        }

        public void WriteLog(string message, params object[] parameters)
        {
            // The message is formatted only when parameters are given. Without parameters, braces
            // in the text are written as is and cannot make string.Format throw.
            _logger.Info(parameters == null || parameters.Length == 0 ? message : string.Format(message, parameters));
        }
    }
}
