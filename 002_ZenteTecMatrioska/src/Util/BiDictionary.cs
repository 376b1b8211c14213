using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace ZenteTec.Matrioska.Util
{
    /// <inheritdoc />
    /// <summary>
    /// A double-indexed dictionary wrapper. Operates the same as a <see cref="T:System.Collections.Generic.Dictionary`2" />
    /// but can be queried by Value as well as Key
    /// </summary>
    [DebuggerDisplay("Count = {Count}")]
    [DebuggerTypeProxy(typeof(HashtableDebugView))]
    public class BiDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary>
        /// Invariant: the two maps always hold the same pairs, one mirrored in the other. Every
        /// mutation must update both, so keys and values are each unique and may not be null. For
        /// example, after Add(1, "a"), _KeyToValue[1] is "a" and _ValueToKey["a"] is 1.
        /// </summary>
        private Dictionary<TKey, TValue> _KeyToValue = new Dictionary<TKey, TValue>();
        private Dictionary<TValue, TKey> _ValueToKey = new Dictionary<TValue, TKey>();

        /// <inheritdoc />
        /// <summary>
        /// Returns an <see cref="T:System.Collections.Generic.IEnumerator`1" /> that iterates through the key-value pairs in
        /// this container
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _KeyToValue.GetEnumerator();
        }

        /// <inheritdoc />
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <inheritdoc />
        /// <summary>
        /// Adds a new Key:Value pair to the container; asserts that neither the Key nor the Value has been already added.
        /// </summary>
        /// <param name="item">the KeyValuePair to add to the container</param>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            // Values must be unique as well as keys. A repeated key or a repeated value throws
            // ArgumentException.
            if (_ValueToKey.ContainsKey(item.Value))
            {
                throw new ArgumentException("An item with the same value has already been added.");
            }
            _KeyToValue.Add(item.Key, item.Value);
            _ValueToKey.Add(item.Value, item.Key);
        }

        /// <inheritdoc />
        /// <summary>
        /// Provides the CLEAR operation. Deletes all <see cref="T:UTIL.BiDictionary`2" /> keys and values.
        /// </summary>
        public void Clear()
        {
            _KeyToValue.Clear();
            _ValueToKey.Clear();
        }

        /// <inheritdoc />
        /// <summary>
        /// Determines whether [contains] [the specified item].
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        ///   <c>true</c> if [contains] [the specified item]; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            TValue value;                                   // required for TryGetValue()
            if (this._KeyToValue.TryGetValue(item.Key, out value))
            {
                // The pair is present only when the key exists and maps to this value.
                return (value.Equals(item.Value));
            }
            else
            {
                return false;
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Copies the contents to the specified array.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">Index of the array.</param>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            // Copies only as many pairs as fit from arrayIndex onward. A short array gets no
            // exception, just fewer pairs.
            var i = arrayIndex;
            foreach (var item in _KeyToValue)
            {
                if (i >= array.Length)
                {
                    break;
                }
                array[i++] = item;
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Removes the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns><c>true</c> if <paramref name="item"/> was removed, <c>false</c> otherwise.</returns>
        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            TValue value;                               // required for TryGetValue()
            if (this._KeyToValue.TryGetValue(item.Key, out value))
            {
                // A matching key alone is not enough: the stored value must equal the given one
                // before anything is removed.
                if (value.Equals(item.Value))
                {
                    _KeyToValue.Remove(item.Key);
                    // The reverse map is keyed by the value, so its entry is removed by value.
                    _ValueToKey.Remove(item.Value);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        public int Count
        {
            // Read from the key map alone; the invariant keeps the reverse map the same size.
            get { return _KeyToValue.Count; }
        }

        /// <inheritdoc />
        public bool IsReadOnly { get { return false; } }

        /// <inheritdoc />
        /// <summary>
        /// Determines whether the specified key contains key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        ///   <c>true</c> if the specified key contains key; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsKey(TKey key)
        {
            return (_KeyToValue.ContainsKey(key));
        }

        /// <summary>
        /// Determines whether this instance contains the object.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if [contains value] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsValue(TValue value)
        {
            return (_ValueToKey.ContainsKey(value));
        }

        /// <inheritdoc />
        /// <summary>
        /// Adds the specified <paramref name="key"/> and <paramref name="value"/> to this dictionary instance.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            if (_ValueToKey.ContainsKey(value))
            {
                throw new ArgumentException("An item with the same value has already been added.");
            }
            _KeyToValue.Add(key, value);
            _ValueToKey.Add(value, key);
        }

        /// <inheritdoc />
        /// <summary>
        /// Removes the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns><c>true</c> if <paramref name="key"/> was in the dictionary and removed; otherwise, <c>false</c>.</returns>
        public bool Remove(TKey key)
        {
            TValue value;
            if (!_KeyToValue.TryGetValue(key, out value))
            {
                return false;
            }

            // The value is fetched first because the reverse entry can only be found through it.
            return (_KeyToValue.Remove(key) && _ValueToKey.Remove(value));
        }

        /// <summary>
        /// Removes the value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if [remove value] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        public bool Remove(TValue value)
        {
            TKey key;
            if (!_ValueToKey.TryGetValue(value, out key))
            {
                return false;
            }

            // Mirrors Remove(TKey): the key is found through the reverse map, then both entries
            // are dropped.
            return (_KeyToValue.Remove(key) && _ValueToKey.Remove(value));
        }

        /// <inheritdoc />
        /// <summary>
        /// Tries the get value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public bool TryGetValue(TKey key, out TValue value)
        {
            return (_KeyToValue.TryGetValue(key, out value));
        }

        /// <summary>
        /// Tries the get key.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public bool TryGetKey(TValue value, out TKey key)
        {
            return (_ValueToKey.TryGetValue(value, out key));
        }

        /// <inheritdoc />
        /// <summary>
        /// Gets or adds the value for a key.
        /// </summary>
        public TValue this[TKey key]
        {
            get { return _KeyToValue[key]; }
            // The setter adds rather than replaces. Assigning to a key already present throws, and
            // so does assigning a value already mapped to another key.
            set { Add(key, value); }
        }

        /// <summary>
        /// Gets or adds the key for a value.
        /// </summary>
        public TKey this[TValue val]
        {
            // Reverse lookup; an unknown value throws KeyNotFoundException. In the setter, `value`
            // is the key being assigned and `val` is the index.
            get { return _ValueToKey[val]; }
            set { Add(value, val); }
        }

        /// <inheritdoc />
        /// <summary>
        /// Gets the keys.
        /// </summary>
        /// <value>
        /// The keys.
        /// </value>
        public ICollection<TKey> Keys
        {
            get { return _KeyToValue.Keys; }
        }

        /// <inheritdoc />
        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <value>
        /// The values.
        /// </value>
        public ICollection<TValue> Values
        {
            // Taken from the reverse map's keys, so its order need not match the order of Keys.
            get { return _ValueToKey.Keys; }
        }
    }

    internal class HashtableDebugView
    {
        private IDictionary hashtable;
        public const string TestString = "This should appear in the debug window.";

        public HashtableDebugView(IDictionary hashtable)
        {
            this.hashtable = hashtable;
        }
    }
}
