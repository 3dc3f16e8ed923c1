/*
 * Abstract exception base; subclasses supply their integer error code through the abstract Code
 * property.
 */
using System;

namespace JALTEVIK.IntegrationInterface.Exceptions
{
    public abstract class IntegrationBaseException : Exception
    {
        /// <summary>
        /// Код ошибки
        /// </summary>
        public abstract int Code { get; }
    }
}
