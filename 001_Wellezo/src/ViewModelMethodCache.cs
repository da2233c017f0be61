/*
 * Caches reflected public methods and property getters as MethodInfo objects, keyed by
 * "TypeName_MemberName", so view-model members looked up by name skip repeated reflection. Methods
 * and getters sit in two separate dictionaries, and each dictionary is guarded by locking on
 * itself. A lookup tries that lock without waiting: if it gets it, a miss is resolved and stored,
 * and if another thread holds it, the lookup reflects directly and stores nothing. Entries are
 * passed to DelegateSupport.PreCacheMethodInvoke before they are stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class ViewModelMethodCache
{

    /// <summary>
    /// Keys use the short Type.Name, not the full name, so types with equal names in different
    /// namespaces share entries.
    /// </summary>
    private Dictionary<string, System.Reflection.MethodInfo> functionInfoCache = new Dictionary<string, System.Reflection.MethodInfo>();

    public ViewModelMethodCache()
    {
    }

    public System.Reflection.MethodInfo GetFunctionInfo(ViewModelBase caller, string functionName)
    {
        var result = (System.Reflection.MethodInfo) null;

        var callerType = caller.GetType();
        var typeName = callerType.Name;

        // O(1) lookup.
        var key = BuildMethodKey(typeName, functionName);

		// TryEnter returns false at once under contention, so a caller never blocks here; the
		// nested lock in AddMethodToCache succeeds because Monitor locks are re-entrant for the
		// same thread.
		if (System.Threading.Monitor.TryEnter (functionInfoCache)) 
		{
			try
			{
				if (!functionInfoCache.TryGetValue (key, out result)) 
				{
					result = AddMethodToCache (callerType, functionName);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(functionInfoCache);
			}
		} 
		else 
		{
			// Null results are never cached, so a name with no public method is reflected again on
			// every lookup.
			result = callerType.GetMethod(functionName);
		}

        return result;
    }

	public System.Reflection.MethodInfo GetPropertyInfo(ViewModelBase caller, string propertyName){
		System.Reflection.MethodInfo result = null;
		var callerType = caller.GetType();
		var typeName = callerType.Name;
		// O(1) lookup.
		var key = BuildMethodKey (typeName, propertyName);

		// This mirrors GetFunctionInfo, but the fallback returns the public getter, or null for a
		// missing or set-only property.
		if (System.Threading.Monitor.TryEnter (propertyInfoCache)) 
		{
			try
			{
				if (!propertyInfoCache.TryGetValue (key, out result)) 
				{
					result = AddPropertyToCache (callerType, propertyName);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(propertyInfoCache);
			}
		} 
		else 
		{
			var propinfo = callerType.GetProperty(propertyName);
			if (propinfo != null){
				result = propinfo.GetGetMethod();
			}
		}

		return result;
	}

    string BuildMethodKey(string typeName, string methodName)
    {
        // Example: type "PlayerVM" and member "Health" give "PlayerVM_Health".
        return typeName + "_" + methodName;
    }

    System.Reflection.MethodInfo AddMethodToCache(System.Type type, string methodName, string key = null)
    {
        var result = type.GetMethod(methodName);

        if (result != null)
        {
            lock (functionInfoCache)
            {
                // Precaching runs before the entry becomes visible in the dictionary, so a later
                // hit finds it already prepared.
                DelegateSupport.PreCacheMethodInvoke(result);

                // Allow pre-calc of method keys from callers for faster calls when cache misses.
                key = key ?? BuildMethodKey(type.Name, methodName);
                functionInfoCache[key] = result;
            }
        }

        return result;
    }

    public void TryAddMethodToCache(System.Type type, string methodName)
    {
        lock (functionInfoCache)
        {
            var key = BuildMethodKey(type.Name, methodName);
            if (!functionInfoCache.ContainsKey(key))
            {
                // The precomputed key is passed on so it is not built a second time.
                AddMethodToCache(type, methodName, key);
            }
        }
    }

    public void CacheMethodToSubclass(System.Type type, string methodName, string subtypeName)
    {
        lock (functionInfoCache)
        {
            var key = BuildMethodKey(type.Name, methodName);

            var newKey = BuildMethodKey(subtypeName, methodName);

            // The base type's entry must already exist, otherwise the indexer throws
            // KeyNotFoundException; the subtype key then shares the base type's MethodInfo.
            functionInfoCache[newKey] = functionInfoCache[key];
        }
    }

	private Dictionary<string, System.Reflection.MethodInfo> propertyInfoCache = new Dictionary<string, System.Reflection.MethodInfo>();

	System.Reflection.MethodInfo AddPropertyToCache(System.Type type, string propertyName, string key = null)
	{
		System.Reflection.MethodInfo result = null;
		lock (propertyInfoCache)
		{
			var propInfo = type.GetProperty(propertyName);

			if(propInfo != null){
				result = propInfo.GetGetMethod();
			}

			if (result != null)
			{
				DelegateSupport.PreCacheMethodInvoke(result);

				// Allow pre-calc of method keys from callers for faster calls when cache misses.
				key = key ?? BuildMethodKey(type.Name, propertyName);
				propertyInfoCache[key] = result;
			}
		}
		return result;
	}

	public void TryAddPropertyToCache(System.Type type, string propertyName)
	{
		lock (propertyInfoCache)
		{
			var key = BuildMethodKey(type.Name, propertyName);
			var baseTypeKey = BuildMethodKey(type.BaseType.Name, propertyName);
			if (!propertyInfoCache.ContainsKey(key))
			{
				AddPropertyToCache(type, propertyName, key);
			}
			// In case the the cache has partially loaded keys (for base attributes).
			else if(propertyInfoCache.ContainsKey(baseTypeKey))
			{
				AddPropertyToCache(type, propertyName, key);
			}
		}
	}

	public void CachePropertyToSubclass(System.Type type, string methodName, string subtypeName)
	{
		lock (propertyInfoCache)
		{
			var key = BuildMethodKey(type.Name, methodName);

			var newKey = BuildMethodKey(subtypeName, methodName);

			// As with methods, this throws if the base type's key is absent.
			propertyInfoCache[newKey] = propertyInfoCache[key];
		}
	}
}
