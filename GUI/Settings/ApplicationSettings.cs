using System.Configuration;

namespace GUI.Settings
{
    /// <summary>
    /// Настройки плеера из файла конфигурации приложения (appSettings)
    /// </summary>
    public class ApplicationSettings
    {
        private static readonly ApplicationSettings _instance = new ApplicationSettings();

        public static ApplicationSettings Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Тема оформления (ключ ApplicationThemeName)
        /// </summary>
        public string ApplicationThemeName
        {
            get { return ConfigurationManager.AppSettings["ApplicationThemeName"] ?? "Seven"; }
        }
    }
}
