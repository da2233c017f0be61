/*
 * Provides change notification for data bound by name. ObservableList raises PropertyChanged after
 * each mutating call, and ViewModelBase announces its properties by name. A view model subscribes
 * to events once it is both initialized and enabled, whichever comes second. It unsubscribes when
 * disabled or destroyed, with _subscribed keeping the two calls paired. While enabled, a coroutine
 * polls [Observe] properties and announces changed values. TestViewModel is a small subclass that
 * initializes itself in Start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

[Serializable]
public class ObservableList<T> : List<T>, INotifyPropertyChanged
{
    /// <summary>
    /// Mutators are hidden with new, not overridden, so calls made through a List&lt;T&gt; or
    /// IList&lt;T&gt; reference run the base method and raise nothing.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    private void NotifyPropertyChanged()
    {
        if (PropertyChanged != null)
        {
            // The event args are null, so handlers must check for null before reading
            // PropertyName.
            PropertyChanged(this, null);
        }
    }

    new public void Add(T item)
    {
        base.Add(item);
        NotifyPropertyChanged();
    }

    /// <summary>
    /// Notifies even when the item is absent and nothing was removed; RemoveAll likewise notifies
    /// when nothing matched.
    /// </summary>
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
    /// Clears and refills through the base methods, so listeners get one notification instead of
    /// two.
    /// </summary>
    public void Replace(IEnumerable<T> collection)
    {
        base.Clear();
        base.AddRange(collection);
        NotifyPropertyChanged();
    }

    /// <summary>
    /// Reads raise nothing; only the setter notifies.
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

/// <summary>
/// The base of every screen's view model: widgets bind to its public properties and methods by
/// name and update when it raises PropertyChanged. A view model is set up with Initialize, and
/// subscribes to the game's events while it is initialized and enabled. Properties marked
/// [Observe] are polled at their frequency and announced when their value changes.
/// </summary>
public class ViewModelBase : UnityEngine.MonoBehaviour, INotifyPropertyChanged, ISubscribe
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected ViewModelBase _parent;

    /// <summary>
    /// True between SubscribeToEvents and its matching UnsubscribeFromEvents, so neither runs twice
    /// in a row.
    /// </summary>
    private bool _subscribed;

    /// <summary>
    /// Last value read for each [Observe] property, keyed by name; it is not cleared on disable, so
    /// comparisons carry over across re-enables.
    /// </summary>
    private readonly Dictionary<string, object> _observedValues = new Dictionary<string, object>();

    public bool IsInitialized { get; protected set; }

    public void Initialize()
    {
        Initialize(null);
    }

    /// <summary>
    /// Sets the parent view model and the models shown (either may be null), subscribes to events
    /// if enabled, and announces every property.
    /// </summary>
    public virtual void Initialize(ViewModelBase parent, params object[] models)
    {
        _parent = parent;
        IsInitialized = true;
        // If the object is not yet enabled, OnEnable subscribes later instead, once IsInitialized
        // is true.
        if (isActiveAndEnabled && !_subscribed)
        {
            _subscribed = true;
            SubscribeToEvents();
        }
        NotifyAllPropertiesChanged();
    }

    public void NotifyPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>Announces each public property of the view model, one by one.</summary>
    public void NotifyAllPropertiesChanged()
    {
        foreach (System.Reflection.PropertyInfo property in BindableProperties())
        {
            NotifyPropertyChanged(property.Name);
        }
    }

    private IEnumerable<System.Reflection.PropertyInfo> BindableProperties()
    {
        // Walks from the runtime type up to, but not including, ViewModelBase, so IsInitialized
        // itself is never announced; DeclaredOnly keeps each level from listing inherited
        // properties again.
        for (Type type = GetType(); type != typeof(ViewModelBase); type = type.BaseType)
        {
            foreach (System.Reflection.PropertyInfo property in type.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
            {
                // Indexers are skipped because they cannot be read by name without arguments.
                if (property.GetIndexParameters().Length == 0)
                {
                    yield return property;
                }
            }
        }
    }

    protected void LogError(string message)
    {
        UnityEngine.Debug.LogError(GetType().Name + ": " + message);
    }

    private void OnEnable()
    {
        if (IsInitialized && !_subscribed)
        {
            _subscribed = true;
            SubscribeToEvents();
        }
        StartCoroutine(ObserveProperties());
    }

    /// <summary>
    /// Subclasses that override this must call base, or events stay subscribed.
    /// </summary>
    public virtual void OnDisable()
    {
        if (_subscribed)
        {
            _subscribed = false;
            UnsubscribeFromEvents();
        }
    }

    protected virtual void OnDestroy()
    {
        if (_subscribed)
        {
            _subscribed = false;
            UnsubscribeFromEvents();
        }
    }

    public virtual void SubscribeToEvents()
    {
    }

    public virtual void UnsubscribeFromEvents()
    {
    }

    /// <summary>
    /// Reads the [Observe] properties every frame, second or minute, as each asks, and announces
    /// those whose value changed since the last read.
    /// </summary>
    private System.Collections.IEnumerator ObserveProperties()
    {
        // Pairs each bindable property with its [Observe] attribute and keeps only the marked
        // ones; the list is built once each time the coroutine starts.
        var observed = BindableProperties().Select(p => new KeyValuePair<System.Reflection.PropertyInfo, ObserveAttribute>(p, (ObserveAttribute)Attribute.GetCustomAttribute(p, typeof(ObserveAttribute)))).Where(p => p.Value != null).ToList();
        if (observed.Count == 0)
        {
            // With no [Observe] properties the coroutine ends at once.
            yield break;
        }
        var nextRead = new Dictionary<string, float>();
        while (true)
        {
            float now = UnityEngine.Time.time;
            foreach (KeyValuePair<System.Reflection.PropertyInfo, ObserveAttribute> entry in observed)
            {
                float due;
                if (nextRead.TryGetValue(entry.Key.Name, out due) && now < due)
                {
                    continue;
                }
                // Sets when the property is next due. For example, a Second property read at time
                // 10.2 is skipped on every frame before 11.2. Any other frequency gives a delay of
                // 0, so it is read every frame.
                nextRead[entry.Key.Name] = now + (entry.Value.frequency == ObserveFrequency.Minute ? 60f : entry.Value.frequency == ObserveFrequency.Second ? 1f : 0f);
                object value;
                try
                {
                    value = entry.Key.GetValue(this, null);
                }
                catch (System.Reflection.TargetInvocationException)
                {
                    // A getter that throws skips this read, but its next read was already
                    // scheduled above.
                    continue;
                }
                object last;
                // Static Equals handles nulls. For types that don't override Equals, it compares
                // references, so changes made inside the same instance go unnoticed.
                if (_observedValues.TryGetValue(entry.Key.Name, out last) && Equals(last, value))
                {
                    continue;
                }
                bool first = !_observedValues.ContainsKey(entry.Key.Name);
                _observedValues[entry.Key.Name] = value;
                // The first read only stores a baseline. For example, 5 is stored silently, and a
                // later 7 is announced.
                if (!first)
                {
                    NotifyPropertyChanged(entry.Key.Name);
                }
            }
            // Waits one frame between passes.
            yield return null;
        }
    }
}

public class TestViewModel : ViewModelBase
{
    public string testString;

    public int testInt = 0;

    public float testFloat = 0;

    /// <summary>
    /// Start runs after OnEnable, which could not subscribe yet. Initialize then subscribes,
    /// because the object is already enabled.
    /// </summary>
    void Start()
    {
        Initialize();
    }

    /// <summary>
    /// Only these getters are announced; the public fields are not properties, so
    /// BindableProperties never finds them.
    /// </summary>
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
