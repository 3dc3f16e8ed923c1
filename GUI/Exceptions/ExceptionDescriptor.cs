using System;
using GUI.CustomException;

namespace GUI.Exceptions
{
    /// <summary>
    /// Класс описывающий необработанное исключение
    /// </summary>
    public class ExceptionDescriptor
    {
        private Type _type;
        private string _messageException;
        private string _stackTraceException;
        private string _information = "";
        private ExceptionDescriptor _innerException;
        private string _typeException;

        /// <summary>
        /// Расширенная информация об ошибке. Присутствует только если error.ExceptionType наследуется от BusinessLogicException
        /// </summary>
		public string Information { get { return _information; } 
		                            protected set { 
		                                _information = value; 
		                            } 
		}

        /// <summary>
        /// Парамтер: Сообщение ошибки
        /// </summary>
        public string MessageException { get { return _messageException; } set { _messageException = value; } }
        
        /// <summary>
        /// Парамтер: стек трейс исключения
        /// </summary>
        public string StackTraceException { get { return _stackTraceException; } set { _stackTraceException = value; } }
        
        /// <summary>
        /// Следующее вложенное исключение. Изначально доступно если это BusinessLogicException, 
        /// но потом изменено на то, что получаются все общие исключения InnerException
        /// </summary>
        public ExceptionDescriptor InnerException { get { return _innerException; } set { _innerException = value; } }
        
        /// <summary>
        /// Наименование исключения (прикладное)
        /// </summary>
		public string ExceptionTypeName { get { return _type == null ? _typeException : _type.FullName; }                                           }

        /// <summary>
        /// Тип исключения (прикладной)
        /// </summary>
        public Type ExceptionType { get { return _type; } set { _type = value; } }

        /// <summary>
        /// Builds descriptors for the whole InnerException chain by recursion. A null exception
        /// throws.
        /// </summary>
        public ExceptionDescriptor(Exception exception)
        {
            _type = exception.GetType();
            _messageException = exception.Message;
            // Null for an exception that was never thrown.
            _stackTraceException = exception.StackTrace;
            _innerException = exception.InnerException == null ? null : new ExceptionDescriptor(exception.InnerException);
            _typeException = exception.GetType().FullName;

            // Subclasses match as well. For any other exception, Information stays an empty
            // string.
            var businessException = exception as BusinessLogicException;
            if (businessException != null)
            {
                _information = businessException.Message;
            }
        }
    }

    /// <summary>
    /// Описывает аргументы по обработки необработанных исключений
    /// </summary>
    public class ExceptionEventArgs : EventArgs
    {
        private ExceptionDescriptor exceptionValue;
        private bool handledValue;

        public ExceptionEventArgs(Exception exception)
        {
            // Rejects null, so handlers can rely on Exception being set.
            if (exception == null)
                throw new ArgumentNullException("exception");

            exceptionValue = new ExceptionDescriptor(exception);
        }
        
        public ExceptionDescriptor Exception
        {
            get { return exceptionValue; }
            set
            {
                // Same rule as the constructor: Exception is never null.
                if (value == null)
                    throw new ArgumentNullException("value");

                exceptionValue = value;
            }
        }

        /// <summary>
        /// A handler sets this to true to stop ExceptionManager from calling the handlers after it.
        /// </summary>
        public bool Handled
        {
            get { return handledValue; }
            set { handledValue = value; }
        }
    }
}
