/*
 * Ordered list holding the same kinds of values as BlobSaveDictionary: null, strings, non-char
 * primitives and nested BlobSave collections. Items are appended through the typed Add overloads.
 * The IList view allows reading, searching and enumeration, but each IList mutator and the indexer
 * setter throw InvalidOperationException, so items cannot be removed or replaced through it. The
 * enumerator constructor imports the contents of plain List<object> and Dictionary<string, object>
 * values recursively.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class BlobSaveList : IList
{
    public BlobSaveList() { }
    /// <summary>
    /// Appends items in enumeration order. With deepCopy false, any nested plain list or dictionary
    /// throws NotSupportedException instead of being converted.
    /// </summary>
    public BlobSaveList(IEnumerator collection, bool deepCopy = true)
    {
        while (collection.MoveNext())
            AddObject(collection.Current, deepCopy);
    }

    /// <summary>
    /// Returns the backing list itself, so changes made through it bypass the typed Add overloads.
    /// </summary>
    public List<object> InternalList { get { return internalList; } }

    #region Add/Remove operations
    public void Add(BlobSaveDictionary value) { internalList.Add(value); }
    public void Add(BlobSaveList value) { internalList.Add(value); }
    public void Add(string value) { internalList.Add(value); }
    public void Add(bool value) { internalList.Add(value); }
    public void Add(sbyte value) { internalList.Add(value); }
    public void Add(byte value) { internalList.Add(value); }
    public void Add(short value) { internalList.Add(value); }
    public void Add(ushort value) { internalList.Add(value); }
    public void Add(int value) { internalList.Add(value); }
    public void Add(uint value) { internalList.Add(value); }
    public void Add(long value) { internalList.Add(value); }
    public void Add(ulong value) { internalList.Add(value); }
    public void Add(float value) { internalList.Add(value); }
    public void Add(double value) { internalList.Add(value); }
    #endregion

    #region Unsupported operations
    int IList.Add(object value) { throw new System.InvalidOperationException(); }
    void IList.Clear() { throw new System.InvalidOperationException(); }
    void IList.Insert(int index, object value) { throw new System.InvalidOperationException(); }
    void IList.Remove(object value) { throw new System.InvalidOperationException(); }
    void IList.RemoveAt(int index) { throw new System.InvalidOperationException(); }
    #endregion

    /// <summary>
    /// Matching uses boxed Equals, so the type must match as well as the value: a stored int 1 is
    /// found by Contains(1) but not by Contains(1L).
    /// </summary>
    bool IList.Contains(object value) { return internalList.Contains(value); }
    int IList.IndexOf(object value) { return internalList.IndexOf(value); }
    bool IList.IsFixedSize { get { return true; } }
    bool IList.IsReadOnly { get { return true; } }

    object IList.this[int index]
    {
        // An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from the backing
        // list.
        get { return internalList[index]; }
        set { throw new System.InvalidOperationException(); }
    }

    void ICollection.CopyTo(Array array, int index) { ((ICollection)internalList).CopyTo(array, index); }
    int ICollection.Count { get { return internalList.Count; } }
    bool ICollection.IsSynchronized { get { return ((ICollection)internalList).IsSynchronized; } }
    object ICollection.SyncRoot { get { return ((ICollection)internalList).SyncRoot; } }

    IEnumerator IEnumerable.GetEnumerator() { return internalList.GetEnumerator(); }

    /// <summary>
    /// Follows the same conversion rules as BlobSaveDictionary.AddObject, without the key. Existing
    /// BlobSave collections are stored by reference, and plain nested collections are rebuilt only
    /// when deepCopy is true.
    /// </summary>
    private void AddObject(object value, bool deepCopy)
    {
        if (BlobSaveCollectionsUtil.IsSupportedType(value))
            internalList.Add(value);
        else if (deepCopy)
        {
            Dictionary<string, object> dictionaryValue = value as Dictionary<string, object>;
            List<object> listValue = value as List<object>;

            if (dictionaryValue != null)
                internalList.Add(new BlobSaveDictionary(dictionaryValue.GetEnumerator(), deepCopy));
            else if (listValue != null)
                internalList.Add(new BlobSaveList(listValue.GetEnumerator(), deepCopy));
            else
                throw new NotSupportedException("You may only use BlobSaveDictionary, BlobSaveList, string, bool, null, or a numeric primitive type.");
        }
        else
            throw new NotSupportedException("You may only use BlobSaveDictionary, BlobSaveList, string, bool, null, or a numeric primitive type.");
    }

    private List<object> internalList = new List<object>();
}
