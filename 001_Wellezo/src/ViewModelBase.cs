using System;
using System.Collections.Generic;
using System.ComponentModel;

[Serializable]
public class ObservableList<T> : List<T>, INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises the event with null args, so listeners that filter on PropertyName get no name here
    /// and must treat null as "list changed".
    /// </summary>
    private void NotifyPropertyChanged()
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, null);
        }
    }

    /// <summary>
    /// These members hide rather than override List&lt;T&gt;, so calls made through a List&lt;T&gt;
    /// or IList&lt;T&gt; reference change the list without any notification.
    /// </summary>
    new public void Add(T item)
    {
        base.Add(item);
        NotifyPropertyChanged();
    }

    new public void Remove(T item)
    {
        base.Remove(item);
        NotifyPropertyChanged();
    }

    new public void AddRange(IEnumerable<T> collection)
    {
        base.AddRange(collection);
        NotifyPropertyChanged();
    }

    new public void RemoveRange(int index, int count)
    {
        base.RemoveRange(index, count);
        NotifyPropertyChanged();
    }

    new public void Clear()
    {
        base.Clear();
        NotifyPropertyChanged();
    }

    new public void Insert(int index, T item)
    {
        base.Insert(index, item);
        NotifyPropertyChanged();
    }

    new public void InsertRange(int index, IEnumerable<T> collection)
    {
        base.InsertRange(index, collection);
        NotifyPropertyChanged();
    }

    new public void RemoveAll(Predicate<T> match)
    {
        base.RemoveAll(match);
        NotifyPropertyChanged();
    }

    /// <summary>
    /// Clears and refills before a single notification, so listeners see one change instead of an
    /// empty list followed by a full one.
    /// </summary>
    public void Replace(IEnumerable<T> collection)
    {
        base.Clear();
        base.AddRange(collection);
        NotifyPropertyChanged();
    }

    /// <summary>
    /// Only the setter notifies; reading by index raises nothing.
    /// </summary>
    new public T this[int index] {
        get {
            return base[index];
        }
        set {
            base[index] = value;
            NotifyPropertyChanged();
        }
    }
}

public class TestViewModel : ViewModelBase
{
    public string testString;

    public int testInt = 0;

    public float testFloat = 0;

    void Start()
    {
        Initialize();
    }

    public string getTestString
    {
        get
        {
            return testString;
        }
    }

    public int getTestInt
    {
        get
        {
            return testInt;
        }
    }

    public float getTestFloat
    {
        get
        {
            return testFloat;
        }
    }
}
