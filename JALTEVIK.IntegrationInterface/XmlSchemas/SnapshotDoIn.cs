using System.Runtime.Serialization;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Входящие параметры для запроса формирования снэпшота
    /// </summary>
    [DataContract]
    public class SnapshotDoIn : SnapshotBase
    {
      
    }
   
}
