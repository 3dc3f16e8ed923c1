/*
 * Static helpers used by the integration entry points. One builds a reply header from a request
 * header, and the CheckSession overloads ask the shared SessionClient whether a session Guid
 * exists. Each overload writes either ErrorSessionNotExist or a success message into the reply and
 * returns a bool that tells the caller whether to go on.
 */
using System;
using JALTEVIK.Integration.Session;
using JALTEVIK.IntegrationInterface.XmlSchemas;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.Integration.Helpers
{
    public class IntegrationHelper
    {

        #region Vars

        private static readonly ISessionClient _sessionClient = SessionClient.Instance; 

        #endregion

        #region Public methods

        /// <summary>
        /// The header starts with a fresh empty message object, so callers can later assign or
        /// replace it without a null check.
        /// </summary>
        public static HeaderResponse CreateHeaderResponse(HeaderRequest headerRequest)
        {
            return new HeaderResponse
                       {
                           Session = headerRequest.Session,
                           Request = headerRequest.Request,
                           HeaderResponseMessage = new HeaderResponseMessage()
                       };
        }
        /// <summary>
        /// A missing header is created first, so this overload works on a reply that skipped
        /// CreateHeaderResponse; the Session and Request values stay unset in that case.
        /// </summary>
        public static bool CheckSession(Guid guid, DocumentOutBase result)
        {
            if (result.Header == null)
                result.Header = new HeaderResponse();
            if (!_sessionClient.HasSession(guid))
            {
                result.Header.HeaderResponseMessage = new HeaderResponseMessage
                    {
                        Code = (int) MessageEnum.MessageError.ErrorSessionNotExist,
                        Information = MessageHolder.Instance.GetMessage(MessageEnum.MessageError.ErrorSessionNotExist)
                    };
                return false;
            }
            // On success the header gets NotError plus the text registered for the reply's runtime
            // type.
            result.Header.HeaderResponseMessage = new HeaderResponseMessage
                                                      {
                                                          Code = (int) MessageEnum.MessageError.NotError,
                                                          Information = MessageHolder.Instance.GetMessage(result.GetType())
                                                      };
            return true;
        }
        /// <summary>
        /// Streaming replies have no header, so this overload writes the same outcome into the flat
        /// ErrorCode and ErrorInformation fields.
        /// </summary>
        public static bool CheckSession(Guid guid, VideoFileStreamingOut result)
        {
            if (!_sessionClient.HasSession(guid))
            {
                result.ErrorCode = (int) MessageEnum.MessageError.ErrorSessionNotExist;
                result.ErrorInformation = MessageHolder.Instance.GetMessage(MessageEnum.MessageError.ErrorSessionNotExist);
                return false;
            }
            result.ErrorCode = (int) MessageEnum.MessageError.NotError;
            result.ErrorInformation = MessageHolder.Instance.GetMessage(result.GetType());
            return true;
        }

        #endregion
    }
}
