using System;

namespace JALTEVIK.BusinessLogic.Archive.Interfaces
{
    /// <summary>
    /// Планировщик записи: включает и выключает запись каналов по их режимам и расписаниям
    /// </summary>
    public interface IRecordPlanner
    {
        /// <summary>
        /// Приводит запись каналов в соответствие с режимами на момент времени
        /// </summary>
        void Plan(DateTime now);
    }
}
