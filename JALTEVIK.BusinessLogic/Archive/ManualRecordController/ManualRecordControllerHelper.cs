namespace JALTEVIK.BusinessLogic.Archive.ManualRecordController
{
    /// <summary>
    /// Доступ к менеджеру ручной записи из любого места программы
    /// </summary>
    public static class ManualRecordControllerHelper
    {
        /// <summary>
        /// Менеджер, переданный при запуске программы
        /// </summary>
        public static ManualRecordControllerManager Manager { get; private set; }

        public static void Initialize(ManualRecordControllerManager manager)
        {
            Manager = manager;
        }
    }
}
