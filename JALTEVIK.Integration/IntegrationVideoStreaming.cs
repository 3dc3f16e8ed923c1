/*
 * Serves a video file as a WCF stream. After logging the request and checking the session, it asks
 * ServiceIntegration for the file and writes a success or error code into the reply. Stream.Null
 * replaces the stream on failure. On success it hooks the operation's OperationCompleted event so
 * the returned stream is disposed and, when it is a FileStream, the file is deleted once WCF has
 * finished sending. This mirrors ActionHelper.Execute, but it uses the flat error fields of
 * VideoFileStreamingOut.
 */
using System;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using JALTEVIK.Integration.Helpers;
using JALTEVIK.IntegrationInterface;
using JALTEVIK.IntegrationInterface.Exceptions;
using JALTEVIK.IntegrationInterface.XmlSchemas;
using JALTEVIK.IntegrationSupport.Helpers;
using Stream = System.IO.Stream;

namespace JALTEVIK.Integration
{
    /// <summary>
    /// Класс интегратора для видео стриминга
    /// </summary>
    public class IntegrationVideoStreaming : IntegrationBase, IIntegrationVideoStreaming
    {
        /// <summary>
        /// Метод получения видео файла
        /// </summary>
        public VideoFileStreamingOut GetVideoFile(VideoFileStreamingIn documentStreamingIn)
        {
            _loggerHelper.WriteLog(documentStreamingIn);

            var stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();

            // FileContent starts as Stream.Null, so no reply (a session error or a failed call)
            // carries a null stream.
            VideoFileStreamingOut response = new VideoFileStreamingOut
                                                 {
                                                     Request = documentStreamingIn.Request,
                                                     Session = documentStreamingIn.Session,
                                                     FileContent = Stream.Null
                                                 };

            // This is the VideoFileStreamingOut overload, which fills ErrorCode and
            // ErrorInformation rather than a header.
            if (!IntegrationHelper.CheckSession(documentStreamingIn.Session, response))
            {
                _loggerHelper.WriteLog(response);
                stopwatch.Stop();
                return response;
            }

            try
            {
                // The service receives the prepared reply and returns the reply to send, normally
                // with FileContent set to the file stream.
                response = _serviceIntegration.GetVideoFileStreaming(documentStreamingIn, response);

                // если успешно, то прописываем в ошибку об успехе
                response.ErrorCode = (int)MessageEnum.MessageError.NotError;
                response.ErrorInformation = MessageHolder.Instance.GetMessage(response.GetType());

                // The cleanup is registered only on success; the stream cannot be closed here
                // because WCF reads it after this method returns.
                AddStreamSendingFinishedHandler(response.FileContent);
            }
            catch (IntegrationBaseException ibe)
            {
                response.FileContent = Stream.Null;
                response.ErrorCode = ibe.Code;
                response.ErrorInformation = MessageHolder.Instance.GetMessage(ibe.Code);
            }
            catch (Exception exception)
            {
                response.FileContent = Stream.Null;
                response.ErrorCode = (int)MessageEnum.MessageError.ErrorUnknown;
                response.ErrorInformation = exception.Message;

                // GetCurrentMethod is called inside GetVideoFile, so the logged name is that
                // method's name.
                _loggerHelper.WriteLog(MethodInfo.GetCurrentMethod().Name, documentStreamingIn.Session, exception.Message,
                                       exception.StackTrace);
            }

            _loggerHelper.WriteLog(response);
            _loggerHelper.WriteLog(MethodInfo.GetCurrentMethod().Name, documentStreamingIn.Session, stopwatch.Elapsed);
            stopwatch.Stop();

            return response;
        }

        private static void AddStreamSendingFinishedHandler(Stream stream)
        {
            // OperationContext.Current is only set while a WCF operation runs, so this must be
            // called from within the service call.
            OperationContext context = OperationContext.Current;

            // OperationCompleted is raised after the reply, including the streamed body, has been
            // sent, which is when the stream can be released.
            context.OperationCompleted += delegate
                                              {
                                                  if (stream != null)
                                                  {
                                                      var fileStream = stream as FileStream;
                                                      string filePath = string.Empty;
                                                      if (fileStream != null)
                                                      {
                                                          // The path is read before Dispose so the file can
                                                          // still be found after its stream is closed.
                                                          filePath = fileStream.Name;
                                                      }
                                                      // Disposing first releases the handle, so the file
                                                      // is no longer held open when it is deleted below.
                                                      stream.Dispose();

                                                      // Only streams backed by a file get a path, so other
                                                      // stream types are just disposed; any FileStream
                                                      // served here is therefore treated as disposable and
                                                      // its file is removed.
                                                      if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                                                      {
                                                          File.Delete(filePath);
                                                      }
                                                  }
                                              };
        }
    }
}
