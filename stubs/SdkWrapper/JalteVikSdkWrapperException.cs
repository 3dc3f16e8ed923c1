// Stand-in for the camera SDK wrapper's exception (the vendor SDKs are not rebuilt here):
// carries the SDK error number that SelleNix writes to the system log.
using System;

namespace SdkWrapper
{
    /// <summary>
    /// Ошибка SDK камеры
    /// </summary>
    public class JalteVikSdkWrapperException : Exception
    {
        public JalteVikSdkWrapperException(int errorNumber, string message) : base(message)
        {
            ErrorNumber = errorNumber;
        }

        /// <summary>
        /// Номер ошибки SDK
        /// </summary>
        public int ErrorNumber { get; private set; }
    }
}
