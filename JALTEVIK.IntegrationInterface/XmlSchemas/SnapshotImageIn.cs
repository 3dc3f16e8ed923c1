using System.Runtime.Serialization;

namespace JALTEVIK.IntegrationInterface.XmlSchemas
{
    /// <summary>
    /// Входящие параметры для запроса изображения снэпшота
    /// </summary>
    [DataContract]
    public class SnapshotImageIn:SnapshotBase
    {
    }

}
