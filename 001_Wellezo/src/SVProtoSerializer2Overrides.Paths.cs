using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ProtoBuf;

/// <summary>
/// The override paths: a path is the wire numbers of the fields to follow, separated by dots
/// ("3.2" is field 2 of the value in field 3; a list's field is followed by the element's position).
/// A type with an OverrideValue of its own is overridden by it; any other by its ProtoMember
/// numbers. An override gives the label of the field it set, or null when no field has that number.
/// </summary>
public static partial class SVProtoSerializer2Overrides
{
	/// <summary>The path's leading number; rest gets what follows its dot (empty at the end).</summary>
	private static int SplitField(string path, out string rest)
	{
		int dot = path.IndexOf('.');
		rest = dot < 0 ? string.Empty : path.Substring(dot + 1);
		return int.Parse(dot < 0 ? path : path.Substring(0, dot), CultureInfo.InvariantCulture);
	}

	/// <summary>Overrides a value of game data by the OverrideValue of its own type, else by its member numbers.</summary>
	public static string OverrideValue(this ProtoData pd, string field, object val)
	{
		MethodInfo own = typeof(SVProtoSerializer2Overrides).GetMethods(BindingFlags.Public | BindingFlags.Static)
			.FirstOrDefault(m => m.Name == "OverrideValue" && !m.IsGenericMethod && m.GetParameters()[0].ParameterType == pd.GetType() && pd.GetType() != typeof(ProtoData));
		if (own != null)
		{
			return (string)own.Invoke(null, new[] { pd, field, val });
		}
		return OverrideByMembers(pd, field, val);
	}

	/// <summary>Overrides a value of a record that has no OverrideValue of its own, by its member numbers.</summary>
	public static string OverrideValue<T>(this T pd, string field, object val) where T : class
	{
		return OverrideByMembers(pd, field, val);
	}

	private static string OverrideByMembers(object pd, string field, object val)
	{
		string rest;
		int number = SplitField(field, out rest);
		for (Type type = pd.GetType(); type != null && type != typeof(object); type = type.BaseType)
		{
			foreach (MemberInfo member in type.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				ProtoMemberAttribute tag = member.GetCustomAttribute<ProtoMemberAttribute>();
				if (tag == null || tag.Tag != number || !(member is FieldInfo || member is PropertyInfo))
				{
					continue;
				}
				var fieldInfo = member as FieldInfo;
				var property = member as PropertyInfo;
				Type valueType = fieldInfo != null ? fieldInfo.FieldType : property.PropertyType;
				object current = fieldInfo != null ? fieldInfo.GetValue(pd) : property.GetValue(pd);
				if (rest.Length > 0 && current is Array array)
				{
					string inner;
					int index = SplitField(rest, out inner);
					OverrideByMembers(array.GetValue(index), inner, val);
				}
				else if (rest.Length > 0 && current != null)
				{
					return member.Name + ":" + OverrideByMembers(current, rest, val);
				}
				else if (valueType == typeof(ProtoExpression))
				{
					Set(pd, fieldInfo, property, new ProtoExpression(Convert.ToString(val, CultureInfo.InvariantCulture)));
				}
				else
				{
					Type target = Nullable.GetUnderlyingType(valueType) ?? valueType;
					Set(pd, fieldInfo, property, target.IsEnum ? Enum.Parse(target, Convert.ToString(val, CultureInfo.InvariantCulture)) : Convert.ChangeType(val, target, CultureInfo.InvariantCulture));
				}
				return member.Name;
			}
		}
		return null;
	}

	private static void Set(object pd, FieldInfo field, PropertyInfo property, object value)
	{
		if (field != null)
		{
			field.SetValue(pd, value);
		}
		else
		{
			property.SetValue(pd, value);
		}
	}
}
