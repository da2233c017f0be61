/*
 * String-keyed dictionary that accepts only null, strings, non-char primitives and nested
 * BlobSaveDictionary or BlobSaveList values. After construction, entries go in only through the
 * typed Add overloads, so a value of an unsupported type is rejected at compile time. The
 * IDictionary view is read-only, and its mutating members throw InvalidOperationException. The
 * enumerator constructor turns plain Dictionary<string, object> and List<object> values into
 * BlobSave collections, recursively. It works with BlobSaveList, so any nested mix of the two can
 * be imported.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class BlobSaveDictionary : IDictionary
{
    public BlobSaveDictionary() { }

    /// <summary>
    /// Copies each entry from the enumerator. Keys are cast to string, so a non-string key throws
    /// InvalidCastException, and a repeated key throws from Dictionary.Add. With deepCopy false, a
    /// nested plain dictionary or list is rejected instead of converted.
    /// </summary>
    public BlobSaveDictionary(IDictionaryEnumerator collection, bool deepCopy = true)
    {
        while (collection.MoveNext())
            AddObject((string)collection.Key, collection.Value, deepCopy);
    }

    /// <summary>
    /// Exposes the backing dictionary itself, so writes through it skip the type rules that the Add
    /// overloads enforce.
    /// </summary>
    public Dictionary<string, object> InternalDictionary { get { return internalDictionary; } }

    #region Add/Remove operations
    public void Add(string key, BlobSaveDictionary value) { internalDictionary.Add(key, value); }
    public void Add(string key, BlobSaveList value) { internalDictionary.Add(key, value); }
    public void Add(string key, string value) { internalDictionary.Add(key, value); }
    public void Add(string key, bool value) { internalDictionary.Add(key, value); }
    public void Add(string key, sbyte value) { internalDictionary.Add(key, value); }
    public void Add(string key, byte value) { internalDictionary.Add(key, value); }
    public void Add(string key, short value) { internalDictionary.Add(key, value); }
    public void Add(string key, ushort value) { internalDictionary.Add(key, value); }
    public void Add(string key, int value) { internalDictionary.Add(key, value); }
    public void Add(string key, uint value) { internalDictionary.Add(key, value); }
    public void Add(string key, long value) { internalDictionary.Add(key, value); }
    public void Add(string key, ulong value) { internalDictionary.Add(key, value); }
    public void Add(string key, float value) { internalDictionary.Add(key, value); }
    public void Add(string key, double value) { internalDictionary.Add(key, value); }
    #endregion

    #region Add/Remove
    void IDictionary.Add(object key, object value) { throw new System.InvalidOperationException(); }
    void IDictionary.Clear() { throw new System.InvalidOperationException(); }
    void IDictionary.Remove(object key) { throw new System.InvalidOperationException(); }
    /// <summary>
    /// A non-string key becomes null through the as cast, and Dictionary.ContainsKey throws
    /// ArgumentNullException on null rather than returning false.
    /// </summary>
    bool IDictionary.Contains(object key) { return internalDictionary.ContainsKey(key as string); }
    #endregion

    #region Enumeration
    IDictionaryEnumerator IDictionary.GetEnumerator()
    {
        return internalDictionary.GetEnumerator();
    }
    bool IDictionary.IsFixedSize { get { return true; } }
    bool IDictionary.IsReadOnly { get { return true; } }
    ICollection IDictionary.Keys { get { return internalDictionary.Keys; } }
    ICollection IDictionary.Values { get { return internalDictionary.Values; } }
    #endregion

    object IDictionary.this[object key]
    {
        // A missing key throws KeyNotFoundException; a non-string key becomes null and throws
        // ArgumentNullException.
        get { return internalDictionary[key as string]; }
        set { throw new System.InvalidOperationException(); }
    }

    void ICollection.CopyTo(Array array, int index) { ((ICollection)internalDictionary).CopyTo(array, index); }
    int ICollection.Count { get { return internalDictionary.Count; } }
    bool ICollection.IsSynchronized { get { return ((ICollection)internalDictionary).IsSynchronized; } }
    object ICollection.SyncRoot { get { return ((ICollection)internalDictionary).SyncRoot; } }
    IEnumerator IEnumerable.GetEnumerator() { return internalDictionary.GetEnumerator(); }

    /// <summary>
    /// Supported values, including existing BlobSave collections, are stored by reference. Only
    /// plain Dictionary&lt;string, object&gt; and List&lt;object&gt; values are rebuilt,
    /// recursively. Anything else, such as a char or a Vector3, throws NotSupportedException.
    /// </summary>
    private void AddObject(string key, object value, bool deepCopy)
    {
        if (BlobSaveCollectionsUtil.IsSupportedType(value))
            internalDictionary.Add(key, value);
        else if (deepCopy)
        {
            Dictionary<string, object> dictionaryValue = value as Dictionary<string, object>;
            List<object> listValue = value as List<object>;

            if (dictionaryValue != null)
                internalDictionary.Add(key, new BlobSaveDictionary(dictionaryValue.GetEnumerator(), deepCopy));
            else if (listValue != null)
                internalDictionary.Add(key, new BlobSaveList(listValue.GetEnumerator(), deepCopy));
            else
                throw new NotSupportedException("You may only use BlobSaveDictionary, BlobSaveList, string, bool, null, or a numeric primitive type.");
        }
        else
            throw new NotSupportedException("You may only use BlobSaveDictionary, BlobSaveList, string, bool, null, or a numeric primitive type.");
    }

    /// <summary>
    /// Set by its field initializer before any constructor body runs, which the enumerator
    /// constructor relies on when it calls AddObject.
    /// </summary>
    private Dictionary<string, object> internalDictionary = new Dictionary<string, object>();
}
