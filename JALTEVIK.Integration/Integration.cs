using JALTEVIK.IntegrationInterface.XmlSchemas;
using JALTEVIK.IntegrationInterface.XmlSchemas.Alarm;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;
using JALTEVIK.IntegrationInterface.XmlSchemas.Video;
using JALTEVIK.Integration.Helpers;
using JALTEVIK.IntegrationSupport;
using JALTEVIK.IntegrationSupport.Helpers;





namespace JALTEVIK.Integration
{
    /// <summary>
    ///     Сервис для работы с АРМ системы скоростного видеонаблюдения "Автоураган-ВСС".
    /// </summary>
    public class Integration : IntegrationBase, IIntegration
    {
        #region Сессия
        /// <summary>
        /// Регистрация сессии клиента.
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public SessionInitialiazationOut SessionInitialiazation(SessionInitialiazationIn document)
        {
            // Credentials are checked before any session exists, so this call bypasses the session
            // check that ActionHelper performs for the other operations. A failed login returns
            // early and never reaches the session store.
            if (!AutorizationHelper.CheckUser(document.Login, document.Password))
            {
                // The failure response is built by hand because ActionHelper is not used on this
                // path. The header is derived from the request header so the client can match the
                // reply to its request.
                var result = new SessionInitialiazationOut
                {
                    Header = IntegrationHelper.CreateHeaderResponse(document.Header)
                };

                // Only the error code and its localized text are set here, and no session is
                // created. The client tells a rejected login from a successful one by this code.
                result.Header.HeaderResponseMessage = new HeaderResponseMessage
                    {
                        Code = (int)MessageEnum.MessageError.ErrorAutorization,
                        Information = MessageHolder.Instance.GetMessage(MessageEnum.MessageError.ErrorAutorization)
                    };

                // The failed login is logged here because this branch returns without going
                // through ActionHelper.
                _loggerHelper.WriteLog(result);

                return result;
            }

            var helper = new ActionHelper<SessionInitialiazationIn, SessionInitialiazationOut>();
            // The final argument is false so that no existing session is required, which matters
            // because the session is being created by this call. The session id comes from the
            // request header and is bound to the login that was just checked.
            return helper.Execute(document, param =>
                                            {
                                                // Later calls pass document.Header.Session, and
                                                // AlarmRuleExecute looks up the login under the same
                                                // id. Both therefore depend on the key stored here.
                                                _sessionClient.Create(document.Header.Session, document.Login);
                                            }, false);
        }

        /// <summary>
        /// Обновление времени сессии.
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public SessionKeepAliveOut SessionKeepAlive(SessionKeepAliveIn document)
        {
            var helper = new ActionHelper<SessionKeepAliveIn, SessionKeepAliveOut>();
            // Passing true requires the session to be valid before its time is refreshed.
            return helper.Execute(document, param =>
                                            {
                                                _sessionClient.KeepAlive(document.Header.Session);
                                            }, true);
        }

        /// <summary>
        /// Закрытие сессии.
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public SessionCloseOut SessionClose(SessionCloseIn document)
        {
            var helper = new ActionHelper<SessionCloseIn, SessionCloseOut>();
            // The session must still be valid to be closed. After removal, later calls with this
            // id are subject to the session check again.
            return helper.Execute(document, param =>
                                            {
                                                _sessionClient.Remove(document.Header.Session);
                                            }, true);
        }
        #endregion

        #region Получание информации о периметре оборудования

        /// <summary>
        /// Получение периметра
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public PerimeterOut GetPerimeter(PerimeterIn document)
        {
            var helper = new ActionHelper<PerimeterIn, PerimeterOut>();
            // This two-argument overload of Execute is used by every data operation. The delegate
            // receives the incoming document and presumably fills in the outgoing one.
            return helper.Execute(document, _serviceIntegration.GetPerimeter);
        }

        /// <summary>
        /// Подписка к изменениям периметра.
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public SubscribePerimeterChangedOut SubscribePerimeterChanged(SubscribePerimeterChangedIn document)
        {
            var result = new SubscribePerimeterChangedOut();

            // CheckSession writes its outcome into result, so the same object is returned whether
            // the check passes or fails.
            if (!IntegrationHelper.CheckSession(document.Header.Session, result))
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// Отписка от изменений в структуре перимтера.
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public UnsubscribePerimeterChangedOut UnsubscribePerimeterChanged(UnsubscribePerimeterChangedIn document)
        {
            var result = new UnsubscribePerimeterChangedOut();

            // The session check and its response follow the same pattern as
            // SubscribePerimeterChanged above.
            if (!IntegrationHelper.CheckSession(document.Header.Session, result))
            {
                return result;
            }

            return result;
        }

        #endregion

        #region Данные с видеосерверов


        /// <summary>
        /// Запуск архивной записи.
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public VideoRecordStartOut VideoRecordStart(VideoRecordStartIn document)
        {
            var helper = new ActionHelper<VideoRecordStartIn, VideoRecordStartOut>();
            return helper.Execute(document, _serviceIntegration.VideoRecordStart);
        }

        /// <summary>
        /// Остановка архивной записи.
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public VideoRecordStopOut VideoRecordStop(VideoRecordStopIn document)
        {
            var helper = new ActionHelper<VideoRecordStopIn, VideoRecordStopOut>();
            return helper.Execute(document, _serviceIntegration.VideoRecordStop);
        }

        /// <summary>
        /// Получение файла по идентификатору
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public VideoFileOut GetVideoFile(VideoFileIn document)
        {
            var helper = new ActionHelper<VideoFileIn, VideoFileOut>();
            return helper.Execute(document, _serviceIntegration.GetVideoFile);
        }

        /// <summary>
        /// Установка/переход/удаление пресета для видеоканаода. 
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public PtzPresetOut SetPtzPreset(PtzPresetIn document)
        {
            var helper = new ActionHelper<PtzPresetIn, PtzPresetOut>();
            return helper.Execute(document, _serviceIntegration.SetPtzPreset);
        }

        /// <summary>
        /// Запуск трансляции грех шаблонов.
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public PtzTemplateBypassStartOut PtzTemplateBypassStart(PtzTemplateBypassStartIn document)
        {
            var helper = new ActionHelper<PtzTemplateBypassStartIn, PtzTemplateBypassStartOut>();
            return helper.Execute(document, _serviceIntegration.PtzTemplateBypassStart);
        }

        /// <summary>
        /// Остановка трансляции.
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public PtzTemplateBypassStopOut PtzTemplateBypassStop(PtzTemplateBypassStopIn document)
        {
            var helper = new ActionHelper<PtzTemplateBypassStopIn, PtzTemplateBypassStopOut>();
            return helper.Execute(document, _serviceIntegration.PtzTemplateBypassStop);
        }

        #endregion

        #region Данные о стоп-кадрах

        /// <summary>
        /// Получение снимка с заданного канала видеосервера.
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public SnapshotDoOut SnapshotDo(SnapshotDoIn document)
        {
            var result = new SnapshotDoOut();

            // A failed session check returns result, which carries the outcome written by
            // CheckSession.
            if (!IntegrationHelper.CheckSession(document.Header.Session, result))
            {
                return result;
            }

            // When the check passes, the response is a fresh object rather than result.
            return new SnapshotDoOut();
        }

        /// <summary>
        /// Получение снимка с заданного канала видеосервера.
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public SnapshotImageOut GetSnapshotImage(SnapshotImageIn document)
        {
            var result = new SnapshotImageOut();

            // The session check here follows the same pattern as in SnapshotDo.
            if (!IntegrationHelper.CheckSession(document.Header.Session, result))
            {
                return result;
            }

            return new SnapshotImageOut();
        }
        #endregion

        #region Тревоги
        /// <summary>
        /// Получение правил обработки тревог
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public AlarmRulesOut GetAlarmRules(AlarmRulesIn document)
        {
            var helper = new ActionHelper<AlarmRulesIn, AlarmRulesOut>();
            return helper.Execute(document, _serviceIntegration.GetAlarmRules);
        }


        /// <summary>
        /// Выполнить правило обработки тревог
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public AlarmRuleExecuteOut AlarmRuleExecute(AlarmRuleExecuteIn document)
        {
            // The login is taken from the session store rather than from the client. The rule is
            // therefore attributed to the user who opened the session, not to anything the request
            // claims. This lookup runs before ActionHelper validates the session, so an unknown
            // session id reaches GetLogin first.
            document.Login = _sessionClient.GetLogin(document.Header.Session);
            var helper = new ActionHelper<AlarmRuleExecuteIn, AlarmRuleExecuteOut>();
            return helper.Execute(document, _serviceIntegration.AlarmRuleExecute);
        }


        /// <summary>
        /// Определение существования правила тревоги.
        /// </summary>
        /// <param name="document">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public AlarmRuleCheckExistOut AlarmRuleCheckExist(AlarmRuleCheckExistIn document)
        {
            var helper = new ActionHelper<AlarmRuleCheckExistIn, AlarmRuleCheckExistOut>();
            return helper.Execute(document, _serviceIntegration.AlarmRuleCheckExist);
        }
        #endregion

        #region Транляция с видеосерверов
        /// <summary>
        /// Запуск трансляци.
        /// </summary>
        /// <param name="streamingStartIn">Документ IN.</param>
        /// <returns>Документ OUT.</returns>
        public ChannelStreamingStartOut VideoStreamingStart(ChannelStreamingStartIn streamingStartIn)
        {
            var helper = new ActionHelper<ChannelStreamingStartIn, ChannelStreamingStartOut>();
            // The method names differ between layers: VideoStreamingStart on the contract maps to
            // StartStreaming on the service.
            return helper.Execute(streamingStartIn, _serviceIntegration.StartStreaming);
        }
        #endregion
    }
}
