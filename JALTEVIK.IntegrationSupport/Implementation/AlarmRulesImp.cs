/*
 * Serves integration calls on external alarm rules: listing them, triggering one by guid, and
 * checking that one exists. Each call first reloads the rules into the instance's RuleService and
 * then reads AlarmExternalRules. RuleService is built from the archive settings, perimeter, system
 * log and alarm window service in the IoC container. Errors are logged under the request's
 * session. Listing wraps any error in AlarmRulesErrorException, while the other two calls rethrow
 * it unchanged, so AlarmRuleNotExistException reaches the caller as it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using API;
using JALTEVIK.BusinessLogic.RuleService;
using JALTEVIK.Entities.DeviceOriented;
using JALTEVIK.IntegrationInterface.Exceptions;
using JALTEVIK.IntegrationInterface.XmlSchemas.Alarm;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;
using JALTEVIK.IntegrationSupport.Helpers;

namespace JALTEVIK.IntegrationSupport.Implementation
{
    public class AlarmRulesImp : ImplementationBase
    {
        /// <summary>
        /// The services are resolved once, when the instance is created, and are not looked up
        /// again for later calls.
        /// </summary>
        private readonly RuleService _service =
            new RuleService(IoCServiceHelper.ArchiveSettings, IoCServiceHelper.SystemPerimeter, IoCServiceHelper.SystemLog,
                IoCServiceHelper.AlarmWindowMessageService);

        public AlarmRulesOut GetAlarmRules(AlarmRulesIn documentIn, AlarmRulesOut documentOut)
        {
            try
            {
                _service.RestoreRules();

                // The list is created before the null check, so when no rules are loaded the
                // client gets an empty list rather than null.
                documentOut.AlarmRules = new List<AlarmRule>();

                if (_service.AlarmExternalRules != null)
                {
                    foreach (AlarmExternalRule alarmExternalRule in _service.AlarmExternalRules)
                    {
                        var alarmRule = new AlarmRule()
                        {
                            Guid = alarmExternalRule.Guid,
                            Name = alarmExternalRule.Name
                        };

                        documentOut.AlarmRules.Add(alarmRule);

                    }
                }
            }
            catch (Exception ex)
            {
                _loggerHelper.WriteLog(documentIn.Header.Session, ex.Message);
                throw new AlarmRulesErrorException();
            }

            return documentOut;
        }

        public AlarmRuleExecuteOut AlarmRuleExecute(AlarmRuleExecuteIn documentIn, AlarmRuleExecuteOut documentOut)
        {
            try
            {
                _service.RestoreRules();

                // When AlarmExternalRules is null, nothing is triggered, no error is raised, and
                // the output document is returned unchanged.
                if (_service.AlarmExternalRules != null)
                {
                    AlarmExternalRule alarmExternalRule = _service.AlarmExternalRules.FirstOrDefault(r => r.Guid == documentIn.AlarmRuleGuid);
                    if (alarmExternalRule == null)
                    {
                        throw new AlarmRuleNotExistException();
                    }

                    // One argument object, stamped with the current local time, is passed first to
                    // the rule's own reactions and then to the service's external input handler,
                    // in that order.
                    var args = new ExternalClientAlarmEventArgs(documentIn.AlarmRuleGuid, documentIn.ExternalEventGuid, documentIn.Login, true, DateTime.Now);

                    alarmExternalRule.CheckAndPerformReactions(args, RecordEventType.ExternalClient, null);

                    _service.AlarmServiceOnExternalClientInput(args);
                }
            }
            catch (Exception ex)
            {
                _loggerHelper.WriteLog(documentIn.Header.Session, ex.Message);
                throw;
            }

            return documentOut;
        }

        public AlarmRuleCheckExistOut AlarmRuleCheckExist(AlarmRuleCheckExistIn documentIn, AlarmRuleCheckExistOut documentOut)
        {
            try
            {
                _service.RestoreRules();

                if (_service.AlarmExternalRules != null)
                {
                    AlarmExternalRule alarmExternalRule = _service.AlarmExternalRules.FirstOrDefault(r => r.Guid == documentIn.AlarmRuleGuid);
                    // Only existence is signalled: a found rule returns the output unchanged, and
                    // a missing guid throws AlarmRuleNotExistException.
                    if (alarmExternalRule == null)
                    {
                        throw new AlarmRuleNotExistException();
                    }
                }
            }
            catch (Exception ex)
            {
                _loggerHelper.WriteLog(documentIn.Header.Session, ex.Message);
                throw;
            }

            return documentOut;
        }
    }
}
