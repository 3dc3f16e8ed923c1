using System;

namespace GUI.CustomException
{
    /// <summary>
    /// Ошибка бизнес-логики: её сообщение предназначено пользователю
    /// </summary>
    public class BusinessLogicException : Exception
    {
        public BusinessLogicException(string message) : base(message)
        {
        }

        public BusinessLogicException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
