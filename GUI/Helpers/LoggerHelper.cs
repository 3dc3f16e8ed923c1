/*
 * Static wrappers that write Debug entries through one NLog logger, which is named after this
 * class rather than the caller.
 */
using NLog;

namespace GUI.Helpers
{
    public static class LoggerHelper
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public static void WriteDebug(string message)
        {
            logger.Debug(message);
        }

        public static void WriteDebug(string message, params object[] pars)
        {
            logger.Debug(message, pars);
        }
    }
}
