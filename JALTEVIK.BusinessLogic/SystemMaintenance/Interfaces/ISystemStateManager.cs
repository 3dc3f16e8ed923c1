namespace JALTEVIK.BusinessLogic.SystemMaintenance.Interfaces
{
    /// <summary>
    /// Состояние окон программы между запусками
    /// </summary>
    public interface ISystemStateManager
    {
        /// <summary>
        /// Загрузить сохранённые состояния окон
        /// </summary>
        void LoadWindowsStates();
    }
}
