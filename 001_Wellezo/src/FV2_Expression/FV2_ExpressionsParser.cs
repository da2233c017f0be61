/*
 * Compiles an expression text once into a delegate over ProtoExpressionEvalContext, so evaluating
 * it later only runs closures. Parse enters Conditional, and each precedence level calls the next
 * tighter one (Or, And, Equality, Relational, Additive, Multiplicative, Unary, Primary) and wraps
 * its operands in a new closure. All levels share one cursor, _pos, which each advances past what
 * it consumed. Variables and functions are looked up only when the delegate runs, and Truth,
 * Arithmetic, AreEqual and Compare choose between bool, number and string handling from the
 * runtime values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace FV2_Expression
{
	/// <summary>
	/// Turns the text into a function of the context, by recursive descent over the operators'
	/// precedence.
	/// </summary>
	public class FV2_ExpressionsParser
	{
		private readonly string _text;
		private readonly Func<string, ProtoExpressionFunction> _findFunction;
		/// <summary>
		/// Never reset, so a parser serves one Parse: a second call starts at the end of the text
		/// and fails with "expected a value".
		/// </summary>
		private int _pos;

		/// <summary>A parser of the text; findFunction gives the registered function of a name.</summary>
		public FV2_ExpressionsParser(string text, Func<string, ProtoExpressionFunction> findFunction)
		{
			_text = text;
			_findFunction = findFunction;
		}

		public Func<ProtoExpressionEvalContext, object> Parse()
		{
			Func<ProtoExpressionEvalContext, object> result = Conditional();
			SkipSpace();
			// After the expression only whitespace may remain; "1 2" parses 1, then fails on '2'
			// at position 2.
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
			// An ordinal prefix match with no word-boundary check, so callers must try longer
			// tokens first.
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
			// The false branch recurses, so "a ? b : c ? d : e" groups as a ? b : (c ? d : e); at
			// evaluation only the chosen branch runs.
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
				// The previous left is copied into l, because a closure that captured left would
				// call itself once left is reassigned.
				var l = left;
				var right = And();
				// Short-circuits, so right runs only when l is false; the result is a bool, not an
				// operand's value.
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
				// Declared inside the loop, so each closure keeps its own operator.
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
				// Two-character operators are tried first; otherwise "<=" would read as "<" and
				// leave "=" for Primary, which throws.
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
			// Left-associative: "8 - 3 - 2" builds (8 - 3) - 2, which gives 3.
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
				// Negation is computed as 0 - operand, so "-5" stays a long (0L - 5L) and a string
				// operand throws in Arithmetic.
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
			// A leading '.' is read as a number, so ".5" gives 0.5; a sign is never part of the
			// literal, because Unary handles minus.
			if (char.IsDigit(first) || first == '.')
			{
				return Constant(ReadNumber());
			}
			// '@' may only start a name; later characters may include '.', so "player.level" is
			// one variable name.
			if (char.IsLetter(first) || first == '_' || first == '@')
			{
				string name = ReadName();
				switch (name)
				{
					case "true": return Constant(true);
					case "false": return Constant(false);
					case "null": return Constant(null);
				}
				// The function is looked up on every evaluation, so an unknown name fails only
				// when the expression runs.
				if (Accept("("))
				{
					return Call(name, Arguments());
				}
				// Resolved from the context on each evaluation; a missing variable throws
				// KeyNotFoundException at that point, not while parsing.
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

		private Func<ProtoExpressionEvalContext, object> Call(string name, List<Func<ProtoExpressionEvalContext, object>> args)
		{
			// All arguments are evaluated left to right before the call, so a function receives
			// values and can't skip evaluating any of them.
			return c => _findFunction(name)(c, args.Select(a => a(c)).ToArray());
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
				// A backslash takes the next character literally: 'it\'s' reads as it's.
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
			// A whole number that fits gives a long ("42"); a decimal ("2.5") or an overflowing
			// digit run gives a double, and "1.2.3" throws FormatException.
			if (long.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out integral))
			{
				return integral;
			}
			return double.Parse(number, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
		}

		private static bool IsNumber(object value)
		{
			return value is long || value is int || value is double || value is float || value is short || value is byte || value is uint || value is ulong || value is decimal;
		}

		private static bool IsIntegral(object value)
		{
			// ulong, float, double and decimal are left out, so an operation with any of them goes
			// through double.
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
				// A number is true unless it is zero, and any other non-null object is true.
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
				// '+' with a string on either side concatenates: 'a' + 1 gives "a1", and a null
				// side becomes an empty string.
				return Convert.ToString(left, CultureInfo.InvariantCulture) + Convert.ToString(right, CultureInfo.InvariantCulture);
			}
			if (!IsNumber(left) || !IsNumber(right))
			{
				throw new InvalidOperationException(string.Format("'{0}' needs numbers, got {1} and {2}", op, left, right));
			}
			if (IsIntegral(left) && IsIntegral(right))
			{
				// Two integral operands use long math: "7 / 2" gives 3, and dividing by zero
				// throws DivideByZeroException. With a double side, "7 / 2.0" gives 3.5, and
				// dividing by zero gives infinity.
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
				// Numbers compare as doubles, so 1 == 1.0 is true across types; anything else uses
				// object.Equals, so null == null is true and '1' == 1 is false.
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
			// Mixed operands, or any that are neither numbers nor strings (such as null), throw.
			throw new InvalidOperationException(string.Format("can't compare {0} and {1}", left, right));
		}
	}
}
