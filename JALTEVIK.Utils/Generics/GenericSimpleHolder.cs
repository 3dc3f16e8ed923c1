/*
 * Stores values by a single key in a dictionary and locks on it for every set, get and remove.
 * GetValue and Remove treat a null key as absent instead of letting the dictionary throw. For a
 * missing key, GetValue then throws KeyNotFoundException or returns default, according to the
 * constructor flag.
 */
using System.Collections.Generic;

namespace JALTEVIK.Utils.Generics
{
    /// <summary>
    /// Хранилище значений по ключу. Доступ к коллекции синхронизирован.
    /// </summary>
    public class GenericSimpleHolder<TKey, TValue>
    {
        protected readonly Dictionary<TKey, TValue> _collection = new Dictionary<TKey, TValue>();
        private readonly bool _throwIfNotFound;

        /// <param name="throwIfNotFound">true: GetValue по отсутствующему ключу бросает KeyNotFoundException, иначе возвращает default</param>
        public GenericSimpleHolder(bool throwIfNotFound)
        {
            _throwIfNotFound = throwIfNotFound;
        }

        public void SetValue(TKey key, TValue value)
        {
            lock (_collection)
                _collection[key] = value;
        }

        public TValue GetValue(TKey key)
        {
            TValue value;
            lock (_collection)
            {
                if (key != null && _collection.TryGetValue(key, out value))
                    return value;
            }
            if (_throwIfNotFound)
                throw new KeyNotFoundException(string.Format("{0}", key));
            return default(TValue);
        }

        public bool Remove(TKey key)
        {
            // Returns false both for a null key and for a key that was never stored.
            lock (_collection)
                return key != null && _collection.Remove(key);
        }
    }
}
