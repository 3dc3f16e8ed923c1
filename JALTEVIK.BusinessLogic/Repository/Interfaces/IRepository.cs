using System.Collections.Generic;

namespace JALTEVIK.BusinessLogic.Repository.Interfaces
{
    /// <summary>
    /// Хранилище записей одной таблицы
    /// </summary>
    public interface IRepository<T>
    {
        IEnumerable<T> GetAll();

        /// <summary>
        /// Добавить запись; новая запись получает свой Id
        /// </summary>
        void Add(T item);

        void Update(T item);

        void Remove(T item);
    }
}
