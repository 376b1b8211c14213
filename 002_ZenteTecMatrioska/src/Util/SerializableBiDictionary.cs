/*
 * Three collections copy their contents into serialized arrays before Unity saves them and rebuild
 * themselves from those arrays after loading. The two dictionaries pair keys and values by array
 * index, and the hash set keeps a single array. Each rebuild clears the collection first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZenteTec.Matrioska.Util
{
    /// <summary>
    /// A doubly indexed dictionary; extends <see cref="BiDictionary{TKey,TValue}"/> to become serializable to be included as a
    /// member of a serializable component in the inspector.
    /// </summary>
    /// <typeparam name="TKey">the key type</typeparam>
    /// <typeparam name="TValue">the value type</typeparam>
    [System.Serializable]
    public class SerializableBiDictionary<TKey, TValue>
        : BiDictionary<TKey, TValue>, ISerializationCallbackReceiver
    {
        /// <summary>
        /// Keys and values are paired by index, so _keys[i] belongs with _values[i].
        /// </summary>
        [SerializeField]
        private TKey[] _keys;

        [SerializeField]
        private TValue[] _values;

        /// <inheritdoc />
        public void OnBeforeSerialize()
        {
            // Both lists are filled in one pass over the pairs so that they keep the same order.
            var keys = new List<TKey>();
            var vals = new List<TValue>();
            foreach (var kvp in this)
            {
                keys.Add(kvp.Key);
                vals.Add(kvp.Value);
            }
            _keys = keys.ToArray();
            _values = vals.ToArray();
        }

        /// <inheritdoc />
        public void OnAfterDeserialize()
        {
            // Clearing first stops earlier entries from mixing with the loaded ones, and missing
            // arrays leave the collection empty.
            this.Clear();
            if (_keys == null || _values == null)
            {
                return;
            }
            for (int i = 0, n = _keys.Length; i < n; ++i)
            {
                // A pair with a null key or value is skipped, and a duplicate key or value makes
                // Add throw.
                if (_keys[i] == null || _values[i] == null)
                {
                    continue;
                }
                this.Add(_keys[i], _values[i]);
            }
        }
    }

    /// <summary>
    /// Uses the same array mirroring for a plain Dictionary, which has no reverse lookup.
    /// </summary>
    [System.Serializable]
    public class SerializableDictionary<TKey, TValue>
        : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
    {
        [SerializeField]
        private TKey[] _keys;

        [SerializeField]
        private TValue[] _values;

        /// <inheritdoc />
        public void OnBeforeSerialize()
        {
            var keys = new List<TKey>();
            var vals = new List<TValue>();
            foreach (var kvp in this)
            {
                keys.Add(kvp.Key);
                vals.Add(kvp.Value);
            }
            _keys = keys.ToArray();
            _values = vals.ToArray();
        }

        /// <inheritdoc />
        public void OnAfterDeserialize()
        {
            this.Clear();
            if (_keys == null || _values == null)
            {
                return;
            }
            for (int i = 0, n = _keys.Length; i < n; ++i)
            {
                // Only a null key is skipped here, because a plain dictionary accepts null values.
                if (_keys[i] == null)
                {
                    continue;
                }
                this.Add(_keys[i], _values[i]);
            }
        }
    }

    /// <summary>
    /// A serializable hashset object.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [System.Serializable]
    public class SerializableHashSet<T>
        : HashSet<T>, ISerializationCallbackReceiver
    {
        [SerializeField]
        private T[] _elements;

        /// <inheritdoc />
        public void OnBeforeSerialize()
        {
            // Null elements are left out of the serialized array.
            _elements = this.Where(n => n != null).ToArray();
        }

        /// <inheritdoc />
        public void OnAfterDeserialize()
        {
            this.Clear();
            if (_elements != null)
            {
                UnionWith(_elements);
            }
            // The array is cleared after loading, so the set alone holds the elements until the
            // next save.
            _elements = null;
        }
    }
}
