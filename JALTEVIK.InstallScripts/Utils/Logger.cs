/*
 * Routes all installer log writes through one shared instance of the general logger, with a
 * plain-message overload and an overload that passes format arguments along.
 */
using JALTEVIK.Utils;

namespace JALTEVIK.InstallScripts.Utils
{
    internal class Logger
    {
        private static readonly JALTEVIK.Utils.Logger.Logger _logger = new JALTEVIK.Utils.Logger.Logger();

        public static void Write(string message)
        {
            _logger.WriteLog(message);
        }

        public static void Write(string message, params object[] paramsObjects)
        {
            _logger.WriteLog(message, paramsObjects);
        }
    }
}
