/*
 * Turns JSON text into nested dictionaries, lists, strings, numbers, booleans and nulls, and turns
 * such values back into JSON text. Deserialize drives a private Reader that walks the text once
 * with a single cursor, choosing how to read each value by its first character. Every syntax error
 * inside Reader is raised as FormatException and becomes a null result, so callers such as the
 * catalog reader cannot tell bad input from a literal null. Serialize walks the value recursively
 * and picks the JSON form by its runtime type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Legacy.Wellezo.Dravalin.ZMiniJSON
{
	/// <summary>
	/// Small JSON reader and writer over plain collections: objects read back as
	/// Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;, whole numbers as long, other
	/// numbers as double. Any IDictionary and IEnumerable can be written.
	/// </summary>
	public static class Json
	{
		/// <summary>The value of the text, or null when it is not valid JSON.</summary>
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				var reader = new Reader(json);
				object value = reader.ReadValue();
				// Trailing whitespace is allowed, but anything else after the first value makes
				// the whole text invalid, so "[1] x" gives null.
				reader.SkipSpace();
				return reader.AtEnd ? value : null;
			}
			catch (FormatException)
			{
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			var text = new StringBuilder();
			Write(text, obj);
			return text.ToString();
		}

		private static void Write(StringBuilder text, object value)
		{
			// Case order matters: string is matched before IEnumerable because a string enumerates
			// its chars, char and bool come before the integer test, and IDictionary comes before
			// IEnumerable because dictionaries are enumerable too.
			switch (value)
			{
				case null:
					text.Append("null");
					break;
				case string s:
					WriteString(text, s);
					break;
				case bool b:
					text.Append(b ? "true" : "false");
					break;
				case char c:
					WriteString(text, c.ToString());
					break;
				// The "R" format keeps enough digits to read the same value back, and the
				// invariant culture keeps '.' as the decimal point in every locale.
				case float f:
					text.Append(f.ToString("R", CultureInfo.InvariantCulture));
					break;
				case double d:
					text.Append(d.ToString("R", CultureInfo.InvariantCulture));
					break;
				case decimal m:
					text.Append(m.ToString(CultureInfo.InvariantCulture));
					break;
				// Enums are written as their underlying number, so they read back as long, not as
				// their name.
				case Enum e:
					text.Append(Convert.ToInt64(e, CultureInfo.InvariantCulture));
					break;
				// TypeCode SByte through UInt64 covers exactly the eight integer types.
				case IConvertible number when number.GetTypeCode() >= TypeCode.SByte && number.GetTypeCode() <= TypeCode.UInt64:
					text.Append(number.ToString(CultureInfo.InvariantCulture));
					break;
				case IDictionary dictionary:
					text.Append('{');
					bool first = true;
					IDictionaryEnumerator entry = dictionary.GetEnumerator();
					while (entry.MoveNext())
					{
						if (!first)
						{
							text.Append(',');
						}
						first = false;
						// Keys are converted with the invariant culture, so an int key 7 is
						// written as "7" and reads back as a string key.
						WriteString(text, Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
						text.Append(':');
						Write(text, entry.Value);
					}
					text.Append('}');
					break;
				case IEnumerable list:
					text.Append('[');
					bool firstItem = true;
					foreach (object item in list)
					{
						if (!firstItem)
						{
							text.Append(',');
						}
						firstItem = false;
						Write(text, item);
					}
					text.Append(']');
					break;
				default:
					WriteString(text, value.ToString());
					break;
			}
		}

		private static void WriteString(StringBuilder text, string s)
		{
			text.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': text.Append("\\\""); break;
					case '\\': text.Append("\\\\"); break;
					case '\n': text.Append("\\n"); break;
					case '\r': text.Append("\\r"); break;
					case '\t': text.Append("\\t"); break;
					case '\b': text.Append("\\b"); break;
					case '\f': text.Append("\\f"); break;
					default:
						if (c < ' ')
						{
							text.Append("\\u").Append(((int)c).ToString("x4"));
						}
						else
						{
							text.Append(c);
						}
						break;
				}
			}
			text.Append('"');
		}

		private class Reader
		{
			private readonly string _json;
			/// <summary>
			/// The single cursor that every read method advances; each one leaves it just past what
			/// it consumed.
			/// </summary>
			private int _pos;

			public Reader(string json)
			{
				_json = json;
			}

			public bool AtEnd { get { return _pos >= _json.Length; } }

			public void SkipSpace()
			{
				while (!AtEnd && char.IsWhiteSpace(_json[_pos]))
				{
					_pos++;
				}
			}

			/// <summary>
			/// Running off the end becomes FormatException here, which is how unterminated strings,
			/// objects and arrays fail.
			/// </summary>
			private char Next()
			{
				if (AtEnd)
				{
					throw new FormatException("unexpected end of JSON");
				}
				return _json[_pos++];
			}

			private void Expect(string word)
			{
				if (string.CompareOrdinal(_json, _pos, word, 0, word.Length) != 0)
				{
					throw new FormatException("expected " + word);
				}
				_pos += word.Length;
			}

			public object ReadValue()
			{
				SkipSpace();
				if (AtEnd)
				{
					throw new FormatException("unexpected end of JSON");
				}
				char c = _json[_pos];
				switch (c)
				{
					case '{': return ReadObject();
					case '[': return ReadArray();
					case '"': return ReadString();
					case 't': Expect("true"); return true;
					case 'f': Expect("false"); return false;
					case 'n': Expect("null"); return null;
					// Any other first character goes to ReadNumber, which throws when no number
					// forms there.
					default: return ReadNumber();
				}
			}

			private Dictionary<string, object> ReadObject()
			{
				var result = new Dictionary<string, object>();
				// Steps over the '{' that ReadValue looked at but did not consume.
				_pos++;
				SkipSpace();
				if (!AtEnd && _json[_pos] == '}')
				{
					_pos++;
					return result;
				}
				while (true)
				{
					SkipSpace();
					if (AtEnd || _json[_pos] != '"')
					{
						throw new FormatException("expected a name");
					}
					string name = ReadString();
					SkipSpace();
					if (Next() != ':')
					{
						throw new FormatException("expected ':'");
					}
					// A repeated name keeps its last value.
					result[name] = ReadValue();
					SkipSpace();
					char c = Next();
					if (c == '}')
					{
						return result;
					}
					// A trailing comma, as in {"a":1,}, fails on the next pass because a name must
					// follow it.
					if (c != ',')
					{
						throw new FormatException("expected ',' or '}'");
					}
				}
			}

			private List<object> ReadArray()
			{
				var result = new List<object>();
				_pos++;
				SkipSpace();
				if (!AtEnd && _json[_pos] == ']')
				{
					_pos++;
					return result;
				}
				while (true)
				{
					// After a trailing comma, as in [1,], this sees ']' and ReadNumber throws on
					// the empty run.
					result.Add(ReadValue());
					SkipSpace();
					char c = Next();
					if (c == ']')
					{
						return result;
					}
					if (c != ',')
					{
						throw new FormatException("expected ',' or ']'");
					}
				}
			}

			private string ReadString()
			{
				var text = new StringBuilder();
				_pos++;
				while (true)
				{
					char c = Next();
					if (c == '"')
					{
						return text.ToString();
					}
					if (c != '\\')
					{
						text.Append(c);
						continue;
					}
					char escaped = Next();
					switch (escaped)
					{
						case 'n': text.Append('\n'); break;
						case 'r': text.Append('\r'); break;
						case 't': text.Append('\t'); break;
						case 'b': text.Append('\b'); break;
						case 'f': text.Append('\f'); break;
						case 'u':
							if (_pos + 4 > _json.Length)
							{
								throw new FormatException("bad \\u escape");
							}
							// The four hex digits give one UTF-16 unit, so a surrogate pair
							// arrives as two escapes appended in turn.
							text.Append((char)int.Parse(_json.Substring(_pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
							_pos += 4;
							break;
						// Other escapes, such as \" and \\, yield the escaped character itself.
						default: text.Append(escaped); break;
					}
				}
			}

			private object ReadNumber()
			{
				int start = _pos;
				// Takes the longest run of sign, digit, point and exponent characters; the parses
				// below decide whether it is a number.
				while (!AtEnd && "+-0123456789.eE".IndexOf(_json[_pos]) >= 0)
				{
					_pos++;
				}
				string number = _json.Substring(start, _pos - start);
				long whole;
				// A whole number that fits in long stays long, so "12" gives 12L, while "1.5",
				// "1e3" and values past long's range fall through to double.
				if (long.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out whole))
				{
					return whole;
				}
				double real;
				if (double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
				{
					return real;
				}
				throw new FormatException("bad number " + number);
			}
		}
	}
}
