using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using FV2_Expression;
using ProtoBuf;

/// <summary>
/// An expression carried by the game data, kept as its source text and evaluated when it is read.
/// It knows numbers, 'strings', true, false and null; variables and @members through the
/// evaluation context; calls of registered functions, name(arg, ...); the operators
/// ! - * / % + - &lt; &lt;= &gt; &gt;= == != &amp;&amp; || and ?:, and parentheses.
/// </summary>
[ProtoContract]
public class ProtoExpression
{
	private static readonly Dictionary<string, KeyValuePair<string, ProtoExpressionFunction>> s_functions = new Dictionary<string, KeyValuePair<string, ProtoExpressionFunction>>();
	private static bool s_methodTableBuilt;

	[ProtoMember(1, IsRequired = false)]
	public string expression;

	private Func<ProtoExpressionEvalContext, object> _compiled;

	public ProtoExpression()
	{
	}

	public ProtoExpression(string expression)
	{
		this.expression = expression;
	}

	/// <summary>Adds a function to the table; argHint shows its arguments, as in "'ContextId_01'".</summary>
	public static void RegisterFunction(string name, string argHint, ProtoExpressionFunction function)
	{
		s_functions[name] = new KeyValuePair<string, ProtoExpressionFunction>(argHint, function);
	}

	/// <summary>
	/// Throws an ArgumentException naming the function and its expected arguments when the call
	/// did not pass one argument for each hint.
	/// </summary>
	public static void CheckArgCount(string name, object[] args, params string[] hints)
	{
		int given = args == null ? 0 : args.Length;
		if (given != hints.Length)
		{
			throw new ArgumentException(string.Format("{0}({1}) takes {2} argument(s), got {3}", name, string.Join(", ", hints), hints.Length, given));
		}
	}

	/// <summary>
	/// Calls every method marked [ProtoExpressionMethodTableSetup], once, so that the function
	/// table is full before the first expression runs.
	/// </summary>
	private static void BuildMethodTable()
	{
		if (s_methodTableBuilt)
		{
			return;
		}
		s_methodTableBuilt = true;
		foreach (Type type in typeof(ProtoExpression).Assembly.GetTypes())
		{
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (method.IsDefined(typeof(ProtoExpressionMethodTableSetup), false) && method.GetParameters().Length == 0)
				{
					method.Invoke(null, null);
				}
			}
		}
	}

	/// <summary>
	/// Evaluates the expression; throws when it can't be parsed or evaluated.
	/// </summary>
	public object Evaluate(ProtoExpressionEvalContext context = null)
	{
		BuildMethodTable();
		if (_compiled == null)
		{
			_compiled = new FV2_ExpressionsParser(expression ?? string.Empty, FindFunction).Parse();
		}
		return _compiled(context ?? new ProtoExpressionEvalContext());
	}

	private static ProtoExpressionFunction FindFunction(string name)
	{
		KeyValuePair<string, ProtoExpressionFunction> entry;
		if (!s_functions.TryGetValue(name, out entry))
		{
			throw new KeyNotFoundException("no function named " + name);
		}
		return entry.Value;
	}

	public override string ToString()
	{
		return expression;
	}

	internal static T ConvertTo<T>(object value, T defaultValue)
	{
		if (value == null)
		{
			return defaultValue;
		}
		if (value is T typed)
		{
			return typed;
		}
		Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
		if (target.IsEnum)
		{
			return (T)(value is string name ? Enum.Parse(target, name) : Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture)));
		}
		if (target == typeof(object))
		{
			return (T)value;
		}
		return (T)Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
	}

}
