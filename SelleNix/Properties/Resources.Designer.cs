namespace SelleNix.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SelleNix.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на "Внешнее событие".
        /// </summary>
        internal static string External {
            get { return ResourceManager.GetString("External", resourceCulture); }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на "Тревожный вход".
        /// </summary>
        internal static string LoadSensorAlarmInput {
            get { return ResourceManager.GetString("LoadSensorAlarmInput", resourceCulture); }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на "Нет записи".
        /// </summary>
        internal static string NoRecord {
            get { return ResourceManager.GetString("NoRecord", resourceCulture); }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на "Версия: ".
        /// </summary>
        internal static string ProgramVersion {
            get { return ResourceManager.GetString("ProgramVersion", resourceCulture); }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на "Запись".
        /// </summary>
        internal static string Record {
            get { return ResourceManager.GetString("Record", resourceCulture); }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на "Детектор движения".
        /// </summary>
        internal static string TriggeredMotionDetector {
            get { return ResourceManager.GetString("TriggeredMotionDetector", resourceCulture); }
        }
    }
}
