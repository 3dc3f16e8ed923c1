/*
 * Wraps a service operation in one request/response routine. It logs the incoming document, builds
 * a response whose header echoes the request's session and request values, and returns early if
 * IntegrationHelper.CheckSession finds no such session. Otherwise it runs the supplied delegate
 * and writes a success or error code and text from MessageHolder into the response header.
 * Exceptions thrown by the delegate become codes instead of being rethrown. The response and the
 * elapsed time are then logged. The two Execute overloads follow the same order; they differ in
 * whether the delegate only consumes the request or also produces the response.
 */
using System;
using JALTEVIK.IntegrationInterface.Exceptions;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;
using JALTEVIK.IntegrationSupport.Helpers;

namespace JALTEVIK.Integration.Helpers
{
    /// <summary>
    /// T is the incoming document and V the reply; both need a parameterless constructor so Execute
    /// can create the reply itself with new V.
    /// </summary>
    public class ActionHelper<T, V>
        where T : DocumentInBase, new()
        where V : DocumentOutBase, new()
    {
        #region Fields

        private readonly LoggerHelper _loggerHelper = new LoggerHelper();

        #endregion

        #region Methods

        /// <summary>
        /// Passing isCheckSession as false skips the session lookup, so the action runs whatever
        /// Guid the header carries; the reply then starts with the empty message made by
        /// CreateHeaderResponse.
        /// </summary>
        public V Execute(T documentIn, Action<T> action, bool isCheckSession = true)
        {
            _loggerHelper.WriteLog(documentIn);

            var stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();

            // The reply header copies Session and Request from the request header, so even an
            // early rejection can be matched to its request.
            var result = new V
                             {
                                 Header = IntegrationHelper.CreateHeaderResponse(documentIn.Header)
                             };

            // On failure CheckSession has already put ErrorSessionNotExist and its text into
            // result, so that reply is returned as is and the action never runs.
            if (isCheckSession && !IntegrationHelper.CheckSession(documentIn.Header.Session, result))
            {
                _loggerHelper.WriteLog(result);
                stopwatch.Stop();
                return result;
            }

            try
            {
                action.Invoke(documentIn);

                // The success text is looked up by the reply's runtime type, so each reply type
                // needs a message registered by MessageRegister.
                result.Header.HeaderResponseMessage = new HeaderResponseMessage
                                                          {
                                                              Code = (int)MessageEnum.MessageError.NotError,
                                                              Information = MessageHolder.Instance.GetMessage(result.GetType())
                                                          };
            }
            catch (IntegrationBaseException ibe)
            {
                // Expected integration errors carry their own code, and the text comes from the
                // message registered for that code; no stack trace is logged for them.
                result.Header.HeaderResponseMessage = new HeaderResponseMessage
                                                          {
                                                              Code = ibe.Code,
                                                              Information = MessageHolder.Instance.GetMessage(ibe.Code)
                                                          };
            }
            catch (Exception exception)
            {
                // Any other exception reports ErrorUnknown with the exception's own message, and
                // it is the only case whose stack trace is logged.
                result.Header.HeaderResponseMessage = new HeaderResponseMessage
                                                          {
                                                              Code = (int)MessageEnum.MessageError.ErrorUnknown,
                                                              Information = exception.Message
                                                          };
                _loggerHelper.WriteLog(action.Method.Name, documentIn.Header.Session, exception.Message,
                                       exception.StackTrace);
            }

            _loggerHelper.WriteLog(result);
            // The elapsed time is logged under the delegate's method name, covering both success
            // and caught failures.
            _loggerHelper.WriteLog(action.Method.Name, documentIn.Header.Session, stopwatch.Elapsed);
            stopwatch.Stop();

            return result;
        }

        /// <summary>
        /// Unlike the first overload, this one always checks the session. func receives the
        /// prepared reply and returns the reply to send, which may be the same object or a new one.
        /// </summary>
        public V Execute(T documentIn, Func<T, V, V> func)
        {
            _loggerHelper.WriteLog(documentIn);

            var stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();

            V result = new V
                       {
                           Header = IntegrationHelper.CreateHeaderResponse(documentIn.Header)
                       };

            if (!IntegrationHelper.CheckSession(documentIn.Header.Session, result))
            {
                _loggerHelper.WriteLog(result);
                stopwatch.Stop();
                return result;
            }

            try
            {
                // If func throws, the assignment never happens and result keeps the object built
                // above, so the error code lands on that reply.
                result = func.Invoke(documentIn, result);

                // This overwrites whatever message func left on the header with the success
                // message for the returned type.
                result.Header.HeaderResponseMessage = new HeaderResponseMessage
                                                          {
                                                              Code = (int)MessageEnum.MessageError.NotError,
                                                              Information = MessageHolder.Instance.GetMessage(result.GetType())
                                                          };
            }
            catch (IntegrationBaseException ibe)
            {
                result.Header.HeaderResponseMessage = new HeaderResponseMessage
                                                          {
                                                              Code = ibe.Code,
                                                              Information = MessageHolder.Instance.GetMessage(ibe.Code)
                                                          };
            }
            catch (Exception exception)
            {
                result.Header.HeaderResponseMessage = new HeaderResponseMessage
                                                          {
                                                              Code = (int)MessageEnum.MessageError.ErrorUnknown,
                                                              Information = exception.Message
                                                          };
                _loggerHelper.WriteLog(func.Method.Name, documentIn.Header.Session, exception.Message,
                                       exception.StackTrace);
                
            }

            _loggerHelper.WriteLog(result);
            _loggerHelper.WriteLog(func.Method.Name, documentIn.Header.Session, stopwatch.Elapsed);
            stopwatch.Stop();

            return result;
        }

        #endregion

    }
}
