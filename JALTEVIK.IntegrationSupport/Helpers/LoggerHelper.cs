using System;
using System.Collections.Concurrent;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;
using JALTEVIK.Utils.Logger;

namespace JALTEVIK.IntegrationSupport.Helpers
{
    /// <summary>
    /// Класс для упрощения записи сообщения в лог
    /// </summary>
    public class LoggerHelper
    {
        private readonly Logger _logger = new Logger();

        /// <summary>
        /// The XML declaration is left out and output is indented, so each log entry holds just the
        /// readable document body.
        /// </summary>
        private readonly XmlWriterSettings _xmlWriterSettings = new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true };

        /// <summary>
        /// One serializer per document type and runtime type for the whole process: each new one
        /// with extra types builds an assembly that is never unloaded.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<Type, Type>, XmlSerializer> _serializers = new ConcurrentDictionary<Tuple<Type, Type>, XmlSerializer>();

        /// <summary>
        /// Returns null for a null value; the logged message is then whatever the logger does with
        /// null.
        /// </summary>
        private string Serialize<T>(T value)
        {
            if (value == null)
            {
                return null;
            }

            // The runtime type is passed as an extra type so a derived document can be serialized
            // through its base type T without an unknown-type error.
            XmlSerializer xmlSerializer = _serializers.GetOrAdd(Tuple.Create(typeof(T), value.GetType()), key => new XmlSerializer(key.Item1, new[] { key.Item2 }));

            using (StringWriter textWriter = new StringWriter())
            {
                // The XmlWriter must be disposed before reading the StringWriter, because
                // disposing it flushes buffered output; reading earlier can give truncated XML.
                using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, _xmlWriterSettings))
                {
                    xmlSerializer.Serialize(xmlWriter, value);
                }

                return textWriter.ToString();
            }
        }

        /// <summary>
        /// Записать в лог
        /// </summary>
        /// <param name="documentInBase"></param>
        public void WriteLog(DocumentInBase documentInBase)
        {
            if (documentInBase == null)
            {
                return;
            }

            string message = Serialize(documentInBase);

            _logger.WriteLog(message);
        }

        /// <summary>
        /// Записать в лог
        /// </summary>
        /// <param name="documentOutBase"></param>
        public void WriteLog(DocumentOutBase documentOutBase)
        {
            if (documentOutBase == null)
            {
                return;
            }

            string message = Serialize(documentOutBase);

            _logger.WriteLog(message);
        }

        /// <summary>
        /// Записать в лог
        /// </summary>
        /// <param name="videoFileStreamingIn"></param>
        public void WriteLog(VideoFileStreamingIn videoFileStreamingIn)
        {
            if (videoFileStreamingIn == null)
            {
                return;
            }

            string message = Serialize(videoFileStreamingIn);

            _logger.WriteLog(message);
        }

        /// <summary>
        /// Записать в лог
        /// </summary>
        /// <param name="videoFileStreamingOut"></param>
        public void WriteLog(VideoFileStreamingOut videoFileStreamingOut)
        {
            if (videoFileStreamingOut == null)
            {
                return;
            }

            string message = Serialize(videoFileStreamingOut);

            _logger.WriteLog(message);
        }

        /// <summary>
        /// Записать в лог
        /// </summary>
        /// <param name="sessionGuid"></param>
        /// <param name="message"></param>
        /// <param name="pars"></param>
        public void WriteLog(Guid sessionGuid, string message, params object[] pars)
        {
            // The message is formatted with pars first and the result then goes into the session
            // template, so braces in message must match pars.
            _logger.WriteLog(string.Format(Resource.WriteLogSessionMessageError, sessionGuid, string.Format(message, pars)));
        }

        /// <summary>
        /// Записать в лог
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="sessionGuid"></param>
        /// <param name="error"></param>
        /// <param name="stackTrace"></param>
        public void WriteLog(string methodName, Guid sessionGuid, string error, string stackTrace)
        {
            // These overloads pass a format and its arguments to the logger instead of formatting
            // them here.
            _logger.WriteLog(Resource.WebMethodError, methodName, sessionGuid, error, stackTrace);
        }

        /// <summary>
        /// Записать в лог
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="sessionGuid"></param>
        /// <param name="time"></param>
        public void WriteLog(string methodName, Guid sessionGuid, TimeSpan time)
        {
            _logger.WriteLog(Resource.WebMethodExecuteTime, methodName, sessionGuid, time);
        }
    }
}
