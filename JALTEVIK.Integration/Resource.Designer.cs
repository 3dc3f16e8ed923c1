namespace JALTEVIK.Integration {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JALTEVIK.Integration.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} does not belog to IIntegration.
        /// </summary>
        internal static string ContractNotInterfaceFormat {
            get {
                return ResourceManager.GetString("ContractNotInterfaceFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка получения данных.
        /// </summary>
        internal static string MessageError_AlarmRulesError {
            get {
                return ResourceManager.GetString("MessageError_AlarmRulesError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение списка правила не осуществлено.
        /// </summary>
        internal static string MessageError_AlarmRulesNotExist {
            get {
                return ResourceManager.GetString("MessageError_AlarmRulesNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка. Архивные данные за запрошенный период не готовы к экспорту. Повторите запрос позже.
        /// </summary>
        internal static string MessageError_ArchivePacketNotReady {
            get {
                return ResourceManager.GetString("MessageError_ArchivePacketNotReady", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка доступа к каналу видеосервера.
        /// </summary>
        internal static string MessageError_ArhiveChannelNotAccess {
            get {
                return ResourceManager.GetString("MessageError_ArhiveChannelNotAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл в архиве видеосервера отсутствует.
        /// </summary>
        internal static string MessageError_ArhiveNotFindFile {
            get {
                return ResourceManager.GetString("MessageError_ArhiveNotFindFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Архивная запись ошибочается.
        /// </summary>
        internal static string MessageError_ArhiveRecordingIsError {
            get {
                return ResourceManager.GetString("MessageError_ArhiveRecordingIsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Архивная запись не начинается.
        /// </summary>
        internal static string MessageError_ArhiveRecordingStartIsError {
            get {
                return ResourceManager.GetString("MessageError_ArhiveRecordingStartIsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вход не выполнен.
        /// </summary>
        internal static string MessageError_ErrorAutorization {
            get {
                return ResourceManager.GetString("MessageError_ErrorAutorization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сессия заместителя не зарегистрирована.
        /// </summary>
        internal static string MessageError_ErrorSessionNotExist {
            get {
                return ResourceManager.GetString("MessageError_ErrorSessionNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестная ошибка.
        /// </summary>
        internal static string MessageError_ErrorUnknown {
            get {
                return ResourceManager.GetString("MessageError_ErrorUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Канал не выполняет свои функции. Перезапустите сервис &quot;Автоураган&quot;.
        /// </summary>
        internal static string MessageError_PerimeterChannelIsError {
            get {
                return ResourceManager.GetString("MessageError_PerimeterChannelIsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполняется подключение устройства.
        /// </summary>
        internal static string MessageError_PerimeterDeviceIsConnecting {
            get {
                return ResourceManager.GetString("MessageError_PerimeterDeviceIsConnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Устройство удалено из ОС.
        /// </summary>
        internal static string MessageError_PerimeterDeviceIsDeleted {
            get {
                return ResourceManager.GetString("MessageError_PerimeterDeviceIsDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполняется удаление устройства.
        /// </summary>
        internal static string MessageError_PerimeterDeviceIsDeleting {
            get {
                return ResourceManager.GetString("MessageError_PerimeterDeviceIsDeleting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Устройство не выполняет свои функции. Проверьте состояние хоста сервера ВСС.
        /// </summary>
        internal static string MessageError_PerimeterDeviceIsError {
            get {
                return ResourceManager.GetString("MessageError_PerimeterDeviceIsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение периметра не выполнено.
        /// </summary>
        internal static string MessageError_PerimeterNotFounded {
            get {
                return ResourceManager.GetString("MessageError_PerimeterNotFounded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка выполнения команды Ptz.
        /// </summary>
        internal static string MessageError_PtzCommandError {
            get {
                return ResourceManager.GetString("MessageError_PtzCommandError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Устройство не поддерживает функционал Ptz.
        /// </summary>
        internal static string MessageError_PtzNotSupport {
            get {
                return ResourceManager.GetString("MessageError_PtzNotSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение файла успешно выполнено.
        /// </summary>
        internal static string MessageGetVideoFile_Success {
            get {
                return ResourceManager.GetString("MessageGetVideoFile_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение информации об определении существовании правила тревоги успешно выполнено.
        /// </summary>
        internal static string MessageSessionAlarmRuleCheckExist_Success {
            get {
                return ResourceManager.GetString("MessageSessionAlarmRuleCheckExist_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнение действия по обработке тревоги успешно выполнено.
        /// </summary>
        internal static string MessageSessionAlarmRuleExecute_Success {
            get {
                return ResourceManager.GetString("MessageSessionAlarmRuleExecute_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрытие сессии успешно выполнено.
        /// </summary>
        internal static string MessageSessionClose_Success {
            get {
                return ResourceManager.GetString("MessageSessionClose_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открытие сессии успешно выполнено.
        /// </summary>
        internal static string MessageSessionInitialiazation_Success {
            get {
                return ResourceManager.GetString("MessageSessionInitialiazation_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление сессии успешно выполнено.
        /// </summary>
        internal static string MessageSessionKeepAlive_Success {
            get {
                return ResourceManager.GetString("MessageSessionKeepAlive_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запуск архивной записи успешно выполнено.
        /// </summary>
        internal static string MessageVideoRecordStart_Success {
            get {
                return ResourceManager.GetString("MessageVideoRecordStart_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Остановка архивной записи успешно выполнено.
        /// </summary>
        internal static string MessageVideoRecordStop_Success {
            get {
                return ResourceManager.GetString("MessageVideoRecordStop_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недостаточное колличество параметро для регистрации WCF сервиса.
        /// </summary>
        internal static string WCFParamsNotExist {
            get {
                return ResourceManager.GetString("WCFParamsNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка загрузки типа для регистрации WCF сервиса.
        ///  Тип {0} не найден..
        /// </summary>
        internal static string WCFRegisterTypeLoadingFailedFormat {
            get {
                return ResourceManager.GetString("WCFRegisterTypeLoadingFailedFormat", resourceCulture);
            }
        }
    }
}
