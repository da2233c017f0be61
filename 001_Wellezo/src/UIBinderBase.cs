using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The base of the widgets' binders. A binder binds to the view model that the nearest
/// ViewModelBinder above it names, or else to the nearest view model above it. It reads the bound
/// properties and calls the bound methods by name, and binds again (OnBind) when its view model is
/// initialized and whenever it announces a change.
/// </summary>
public abstract class UIBinderBase : MonoBehaviour
{
	private static readonly ViewModelMethodCache s_methodCache = new ViewModelMethodCache();

	protected ViewModelBase hostViewModel;

	protected virtual void Start()
	{
		if (AttachToViewModel())
		{
			CheckAndBind();
		}
	}

	/// <summary>Finds the view model and listens to it; says whether there is one.</summary>
	protected bool AttachToViewModel()
	{
		ViewModelBinder binder = GetComponentInParent<ViewModelBinder>();
		hostViewModel = binder != null && binder.ViewModel != null ? binder.ViewModel : GetComponentInParent<ViewModelBase>();
		if (hostViewModel != null)
		{
			hostViewModel.PropertyChanged += HandlePropertyChanged;
		}
		return hostViewModel != null;
	}

	protected virtual void OnDestroy()
	{
		if (hostViewModel != null)
		{
			hostViewModel.PropertyChanged -= HandlePropertyChanged;
		}
	}

	/// <summary>Binds again on every change the view model announces.</summary>
	protected virtual void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		CheckAndBind();
	}

	/// <summary>Binds when the view model is there and initialized.</summary>
	protected void CheckAndBind()
	{
		if (hostViewModel != null && hostViewModel.IsInitialized)
		{
			OnBind();
		}
	}

	/// <summary>Shows the view model's current values on the widget.</summary>
	protected abstract void OnBind();

	/// <summary>The value of the view model's property, or null when it has none of that name.</summary>
	protected object Invoke(ViewModelBase viewModel, string propertyName)
	{
		if (viewModel == null || string.IsNullOrEmpty(propertyName))
		{
			return null;
		}
		MethodInfo getter = s_methodCache.GetPropertyInfo(viewModel, propertyName);
		return getter == null ? null : DelegateSupport.Invoke(getter, viewModel);
	}

	/// <summary>Calls the view model's method; null when it has none of that name.</summary>
	protected object InvokeFunction(ViewModelBase viewModel, string functionName, params object[] args)
	{
		if (viewModel == null || string.IsNullOrEmpty(functionName))
		{
			return null;
		}
		MethodInfo method = s_methodCache.GetFunctionInfo(viewModel, functionName);
		return method == null ? null : DelegateSupport.Invoke(method, viewModel, args);
	}

	/// <summary>
	/// The host view model's property as a T; with an index of 0 or more, that element of it.
	/// The default of T when there is no such value.
	/// </summary>
	protected T GetPropertyValue<T>(string propertyName, int index = -1)
	{
		object value = Invoke(hostViewModel, propertyName);
		if (index >= 0)
		{
			var list = value as IList;
			value = list != null && index < list.Count ? list[index] : null;
		}
		if (value == null)
		{
			return default(T);
		}
		return value is T typed ? typed : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
	}
}
