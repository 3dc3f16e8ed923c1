using System.Runtime.Serialization;
using JALTEVIK.IntegrationInterface.XmlSchemas.Common;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Входящие параметры для метода VideoRecordStop
    /// </summary>
    [DataContract]
    public class VideoRecordStopIn : VideoRecordBaseIn
    {
       
    }

    /// <summary>
    /// Выходясщие параметры для метода VideoRecordStop
    /// </summary>
    [DataContract]
    public class VideoRecordStopOut : DocumentOutBase
    {
       
    }
}
