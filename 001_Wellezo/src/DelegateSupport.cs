using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

/// <summary>
/// Fast calls of view model methods and property getters by their MethodInfo: a method's invoker
/// is compiled once, when it is pre-cached, and reused for every later call.
/// </summary>
public static class DelegateSupport
{
	private static readonly Dictionary<MethodInfo, Func<object, object[], object>> s_invokers = new Dictionary<MethodInfo, Func<object, object[], object>>();

	public static void PreCacheMethodInvoke(MethodInfo method)
	{
		lock (s_invokers)
		{
			if (!s_invokers.ContainsKey(method))
			{
				s_invokers[method] = Compile(method);
			}
		}
	}

	/// <summary>Calls the method on the target, compiling its invoker first if it was not pre-cached.</summary>
	public static object Invoke(MethodInfo method, object target, params object[] args)
	{
		Func<object, object[], object> invoker;
		lock (s_invokers)
		{
			if (!s_invokers.TryGetValue(method, out invoker))
			{
				s_invokers[method] = invoker = Compile(method);
			}
		}
		return invoker(target, args ?? new object[0]);
	}

	private static Func<object, object[], object> Compile(MethodInfo method)
	{
		ParameterExpression target = Expression.Parameter(typeof(object), "target");
		ParameterExpression args = Expression.Parameter(typeof(object[]), "args");
		Expression[] arguments = method.GetParameters().Select((p, i) => (Expression)Expression.Convert(Expression.ArrayIndex(args, Expression.Constant(i)), p.ParameterType)).ToArray();
		Expression instance = method.IsStatic ? null : Expression.Convert(target, method.DeclaringType);
		Expression call = Expression.Call(instance, method, arguments);
		Expression body = method.ReturnType == typeof(void) ? (Expression)Expression.Block(call, Expression.Constant(null)) : Expression.Convert(call, typeof(object));
		return Expression.Lambda<Func<object, object[], object>>(body, target, args).Compile();
	}
}
