using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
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
			_compiled = new Parser(expression ?? string.Empty).Parse();
		}
		return _compiled(context ?? new ProtoExpressionEvalContext());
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

	private static bool IsNumber(object value)
	{
		return value is long || value is int || value is double || value is float || value is short || value is byte || value is uint || value is ulong || value is decimal;
	}

	private static bool IsIntegral(object value)
	{
		return value is long || value is int || value is short || value is byte || value is uint;
	}

	private static bool Truth(object value)
	{
		if (value is bool b)
		{
			return b;
		}
		if (value == null)
		{
			return false;
		}
		if (IsNumber(value))
		{
			return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0.0;
		}
		if (value is string s)
		{
			return s.Length > 0;
		}
		return true;
	}

	private static object Arithmetic(char op, object left, object right)
	{
		if (op == '+' && (left is string || right is string))
		{
			return Convert.ToString(left, CultureInfo.InvariantCulture) + Convert.ToString(right, CultureInfo.InvariantCulture);
		}
		if (!IsNumber(left) || !IsNumber(right))
		{
			throw new InvalidOperationException(string.Format("'{0}' needs numbers, got {1} and {2}", op, left, right));
		}
		if (IsIntegral(left) && IsIntegral(right))
		{
			long a = Convert.ToInt64(left), b = Convert.ToInt64(right);
			switch (op)
			{
				case '+': return a + b;
				case '-': return a - b;
				case '*': return a * b;
				case '/': return a / b;
				default: return a % b;
			}
		}
		double x = Convert.ToDouble(left, CultureInfo.InvariantCulture), y = Convert.ToDouble(right, CultureInfo.InvariantCulture);
		switch (op)
		{
			case '+': return x + y;
			case '-': return x - y;
			case '*': return x * y;
			case '/': return x / y;
			default: return x % y;
		}
	}

	private static bool AreEqual(object left, object right)
	{
		if (IsNumber(left) && IsNumber(right))
		{
			return Convert.ToDouble(left, CultureInfo.InvariantCulture) == Convert.ToDouble(right, CultureInfo.InvariantCulture);
		}
		return Equals(left, right);
	}

	private static int Compare(object left, object right)
	{
		if (IsNumber(left) && IsNumber(right))
		{
			return Convert.ToDouble(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(right, CultureInfo.InvariantCulture));
		}
		if (left is string a && right is string b)
		{
			return string.CompareOrdinal(a, b);
		}
		throw new InvalidOperationException(string.Format("can't compare {0} and {1}", left, right));
	}

	/// <summary>
	/// Turns the text into a function of the context, by recursive descent over the operators'
	/// precedence.
	/// </summary>
	private class Parser
	{
		private readonly string _text;
		private int _pos;

		public Parser(string text)
		{
			_text = text;
		}

		public Func<ProtoExpressionEvalContext, object> Parse()
		{
			Func<ProtoExpressionEvalContext, object> result = Conditional();
			SkipSpace();
			if (_pos < _text.Length)
			{
				throw Error("unexpected '" + _text[_pos] + "'");
			}
			return result;
		}

		private Exception Error(string what)
		{
			return new FormatException(string.Format("{0} at {1} in \"{2}\"", what, _pos, _text));
		}

		private void SkipSpace()
		{
			while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
			{
				_pos++;
			}
		}

		private bool Accept(string token)
		{
			SkipSpace();
			if (string.CompareOrdinal(_text, _pos, token, 0, token.Length) == 0)
			{
				_pos += token.Length;
				return true;
			}
			return false;
		}

		private void Expect(string token)
		{
			if (!Accept(token))
			{
				throw Error("expected '" + token + "'");
			}
		}

		private Func<ProtoExpressionEvalContext, object> Conditional()
		{
			var condition = Or();
			if (!Accept("?"))
			{
				return condition;
			}
			var whenTrue = Conditional();
			Expect(":");
			var whenFalse = Conditional();
			return c => Truth(condition(c)) ? whenTrue(c) : whenFalse(c);
		}

		private Func<ProtoExpressionEvalContext, object> Or()
		{
			var left = And();
			while (Accept("||"))
			{
				var l = left;
				var right = And();
				left = c => Truth(l(c)) || Truth(right(c));
			}
			return left;
		}

		private Func<ProtoExpressionEvalContext, object> And()
		{
			var left = Equality();
			while (Accept("&&"))
			{
				var l = left;
				var right = Equality();
				left = c => Truth(l(c)) && Truth(right(c));
			}
			return left;
		}

		private Func<ProtoExpressionEvalContext, object> Equality()
		{
			var left = Relational();
			while (true)
			{
				bool equal;
				if (Accept("=="))
				{
					equal = true;
				}
				else if (Accept("!="))
				{
					equal = false;
				}
				else
				{
					return left;
				}
				var l = left;
				var right = Relational();
				left = c => AreEqual(l(c), right(c)) == equal;
			}
		}

		private Func<ProtoExpressionEvalContext, object> Relational()
		{
			var left = Additive();
			while (true)
			{
				string op = Accept("<=") ? "<=" : Accept(">=") ? ">=" : Accept("<") ? "<" : Accept(">") ? ">" : null;
				if (op == null)
				{
					return left;
				}
				var l = left;
				var right = Additive();
				switch (op)
				{
					case "<=": left = c => Compare(l(c), right(c)) <= 0; break;
					case ">=": left = c => Compare(l(c), right(c)) >= 0; break;
					case "<": left = c => Compare(l(c), right(c)) < 0; break;
					default: left = c => Compare(l(c), right(c)) > 0; break;
				}
			}
		}

		private Func<ProtoExpressionEvalContext, object> Additive()
		{
			var left = Multiplicative();
			while (true)
			{
				SkipSpace();
				if (_pos >= _text.Length || (_text[_pos] != '+' && _text[_pos] != '-'))
				{
					return left;
				}
				char op = _text[_pos++];
				var l = left;
				var right = Multiplicative();
				left = c => Arithmetic(op, l(c), right(c));
			}
		}

		private Func<ProtoExpressionEvalContext, object> Multiplicative()
		{
			var left = Unary();
			while (true)
			{
				SkipSpace();
				if (_pos >= _text.Length || "*/%".IndexOf(_text[_pos]) < 0)
				{
					return left;
				}
				char op = _text[_pos++];
				var l = left;
				var right = Unary();
				left = c => Arithmetic(op, l(c), right(c));
			}
		}

		private Func<ProtoExpressionEvalContext, object> Unary()
		{
			if (Accept("!"))
			{
				var operand = Unary();
				return c => !Truth(operand(c));
			}
			if (Accept("-"))
			{
				var operand = Unary();
				return c => Arithmetic('-', 0L, operand(c));
			}
			return Primary();
		}

		private Func<ProtoExpressionEvalContext, object> Primary()
		{
			SkipSpace();
			if (_pos >= _text.Length)
			{
				throw Error("expected a value");
			}
			char first = _text[_pos];
			if (Accept("("))
			{
				var inner = Conditional();
				Expect(")");
				return inner;
			}
			if (first == '\'')
			{
				return Constant(ReadString());
			}
			if (char.IsDigit(first) || first == '.')
			{
				return Constant(ReadNumber());
			}
			if (char.IsLetter(first) || first == '_' || first == '@')
			{
				string name = ReadName();
				switch (name)
				{
					case "true": return Constant(true);
					case "false": return Constant(false);
					case "null": return Constant(null);
				}
				if (Accept("("))
				{
					return Call(name, Arguments());
				}
				return c =>
				{
					object value;
					if (c.TryGetVariable(name, out value))
					{
						return value;
					}
					throw new KeyNotFoundException("no variable named " + name);
				};
			}
			throw Error("unexpected '" + first + "'");
		}

		private static Func<ProtoExpressionEvalContext, object> Constant(object value)
		{
			return c => value;
		}

		private List<Func<ProtoExpressionEvalContext, object>> Arguments()
		{
			var args = new List<Func<ProtoExpressionEvalContext, object>>();
			if (Accept(")"))
			{
				return args;
			}
			do
			{
				args.Add(Conditional());
			}
			while (Accept(","));
			Expect(")");
			return args;
		}

		private static Func<ProtoExpressionEvalContext, object> Call(string name, List<Func<ProtoExpressionEvalContext, object>> args)
		{
			return c =>
			{
				KeyValuePair<string, ProtoExpressionFunction> entry;
				if (!s_functions.TryGetValue(name, out entry))
				{
					throw new KeyNotFoundException("no function named " + name);
				}
				return entry.Value(c, args.Select(a => a(c)).ToArray());
			};
		}

		private string ReadName()
		{
			int start = _pos++;
			while (_pos < _text.Length && (char.IsLetterOrDigit(_text[_pos]) || _text[_pos] == '_' || _text[_pos] == '.'))
			{
				_pos++;
			}
			return _text.Substring(start, _pos - start);
		}

		private string ReadString()
		{
			var text = new StringBuilder();
			_pos++;
			while (_pos < _text.Length && _text[_pos] != '\'')
			{
				if (_text[_pos] == '\\' && _pos + 1 < _text.Length)
				{
					_pos++;
				}
				text.Append(_text[_pos++]);
			}
			if (_pos >= _text.Length)
			{
				throw Error("unterminated string");
			}
			_pos++;
			return text.ToString();
		}

		private object ReadNumber()
		{
			int start = _pos;
			while (_pos < _text.Length && (char.IsDigit(_text[_pos]) || _text[_pos] == '.'))
			{
				_pos++;
			}
			string number = _text.Substring(start, _pos - start);
			long integral;
			if (long.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out integral))
			{
				return integral;
			}
			return double.Parse(number, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
		}
	}
}
