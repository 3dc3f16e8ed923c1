/*
 * Stores values under a pair of keys as a dictionary of inner dictionaries and locks on the outer
 * dictionary for every read and write. SetValue creates the inner dictionary for a new first key
 * on demand. For a missing pair, GetValue either throws or returns default, depending on the
 * constructor flag.
 */
using System.Collections.Generic;

namespace JALTEVIK.Utils.Generics
{
    /// <summary>
    /// Хранилище значений по паре ключей. Доступ к коллекции синхронизирован.
    /// </summary>
    public class GenericComplexHolder<TKey1, TKey2, TValue>
    {
        /// <summary>
        /// The outer dictionary also serves as the lock object. Because it is protected, derived
        /// classes can reach it directly.
        /// </summary>
        protected readonly Dictionary<TKey1, Dictionary<TKey2, TValue>> _collection = new Dictionary<TKey1, Dictionary<TKey2, TValue>>();
        private readonly bool _throwIfNotFound;

        /// <param name="throwIfNotFound">true: GetValue по отсутствующей паре ключей бросает KeyNotFoundException, иначе возвращает default</param>
        public GenericComplexHolder(bool throwIfNotFound)
        {
            _throwIfNotFound = throwIfNotFound;
        }

        public void SetValue(TKey1 key1, TKey2 key2, TValue value)
        {
            lock (_collection)
            {
                Dictionary<TKey2, TValue> inner;
                // An inner dictionary is created on the first value stored for key1. No method
                // here removes it, so later calls for that key1 reuse it.
                if (!_collection.TryGetValue(key1, out inner))
                    _collection[key1] = inner = new Dictionary<TKey2, TValue>();
                inner[key2] = value;
            }
        }

        public TValue GetValue(TKey1 key1, TKey2 key2)
        {
            lock (_collection)
            {
                Dictionary<TKey2, TValue> inner;
                TValue value;
                // Null keys are checked first because Dictionary.TryGetValue throws
                // ArgumentNullException on a null key. Here a null key counts as not found.
                if (key1 != null && key2 != null && _collection.TryGetValue(key1, out inner) && inner.TryGetValue(key2, out value))
                    return value;
            }
            // The not-found outcome is decided after the lock is released, so the exception is
            // built without holding the lock.
            if (_throwIfNotFound)
                throw new KeyNotFoundException(string.Format("{0}/{1}", key1, key2));
            return default(TValue);
        }
    }
}
