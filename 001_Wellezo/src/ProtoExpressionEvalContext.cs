/*
 * Supplies variable reads and writes to expression evaluation. The base context uses a
 * caller-supplied dictionary, and both operations fail when none was given. The auto subclass
 * first resolves identifiers starting with '@' to ProtoMember-marked properties of a target
 * object, then falls back to the dictionary.
 */
using System.Collections.Generic;
using ProtoBuf;
using System.Linq;
using System.Reflection;

public class ProtoExpressionEvalContext
{
	public bool IsEditor = false;
	public Dictionary<string, object> Variables;

	public ProtoExpressionEvalContext()
	{

	}

	public ProtoExpressionEvalContext(bool isEditor) : this()
	{
		IsEditor = isEditor;
	}

	public ProtoExpressionEvalContext(bool isEditor, Dictionary<string, object> variables)
	{
		IsEditor = isEditor;
		Variables = variables;
	}

	public virtual bool TryGetVariable(string identifier, out object value)
	{
		if (Variables != null)
		{
			return Variables.TryGetValue(identifier, out value);
		}
		value = null;
		return false;
	}

	/// <summary>
	/// An existing key is overwritten; without a dictionary nothing is stored and false is
	/// returned.
	/// </summary>
	public virtual bool TrySetVariable(string identifier, object value)
	{
		if (Variables != null)
		{
			Variables[identifier] = value;
			return true;
		}
		return false;
	}
}

public class ProtoExpressionAutoEvalContext : ProtoExpressionEvalContext
{
	private object _target;
	private List<PropertyInfo> _properties;

	public ProtoExpressionAutoEvalContext(object target, bool isEditor = false, Dictionary<string, object> variables = null) : base(isEditor, variables)
	{
		_target = target;
	}

	/// <summary>
	/// With a target set, identifier must be non-empty because its first character is read.
	/// </summary>
	public override bool TryGetVariable(string identifier, out object value)
	{
		// If we're capturing the context and match a prototype
		if (_target != null && identifier[0] == '@')
		{
			// Cache properties as needed...
			if (_properties == null)
			{
				// Built once on the first '@' lookup and reused; '@name' then matches a property
				// called name.
				_properties = new List<PropertyInfo>(_target.GetType().GetProperties().Where(x => x.IsDefined(typeof(ProtoMemberAttribute), true)));
			}

			// Is the given identifier in the list of supported properties?
			string propName = identifier.Substring(1);
			var found = _properties.Find(x => x.Name == propName);
			if(found != null)
			{
				value = found.GetValue(_target, null);
				return true;
			}
		}

		// Check variables
		if (Variables != null)
		{
			return Variables.TryGetValue(identifier, out value);
		}

		// Didn't match any property or variable...
		value = null;
		return false;
	}
}
