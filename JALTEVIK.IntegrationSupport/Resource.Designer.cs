namespace JALTEVIK.IntegrationSupport {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк (Resource.resx).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("JALTEVIK.IntegrationSupport.Resource", typeof(Resource).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сессия {0}: {1}.
        /// </summary>
        internal static string WriteLogSessionMessageError {
            get { return ResourceManager.GetString("WriteLogSessionMessageError"); }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка метода {0}, сессия {1}: {2} {3}.
        /// </summary>
        internal static string WebMethodError {
            get { return ResourceManager.GetString("WebMethodError"); }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Метод {0}, сессия {1}: выполнен за {2}.
        /// </summary>
        internal static string WebMethodExecuteTime {
            get { return ResourceManager.GetString("WebMethodExecuteTime"); }
        }
    }
}
