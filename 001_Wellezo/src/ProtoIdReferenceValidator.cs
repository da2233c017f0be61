using System;
/// <summary>
/// <para>Tests whether a comma separated string contains a list ProtoIds that are valid at runtime, optionally of a specific type.</para>
/// 
/// <para>Test Category: Static</para>
/// @Tags Validation
/// </summary>
public class ProtoIdReferenceValidator : DataValidatorAttribute
{
	public ProtoIdReferenceValidator() { }
	public ProtoIdReferenceValidator(Type dataType, bool required = false, Type altDataType = null, bool isListOnly = false) { }
	public ProtoIdReferenceValidator(Type dataType, bool required, Type[] altDataTypes) { }

	/// <summary>
	/// A method for expressions. It reads the "value" variable and returns true only for a
	/// non-empty id that exists in SVProtoDatabase. If the type argument resolves, the found data
	/// must also be assignable to that type.
	/// </summary>
	public static object IsProtoId(ProtoExpressionEvalContext evalContext, object[] args)
	{
		ProtoExpression.CheckArgCount("IsProtoId", args, new string[] { "type" });

		string type = args[0] as string;
		// Type.GetType returns null for a name it cannot resolve, and then the type check is
		// skipped.
		Type protoType = Type.GetType(type);

		object valueObj;
		if (!evalContext.TryGetVariable("value", out valueObj))
			return false;
		
		// A value that is present but is not a string throws an InvalidCastException here.
		string value = (string)valueObj;
		if (!string.IsNullOrEmpty(value))
		{
			var prodDataRet = SVProtoDatabase.GetDataByID(value);

			if (prodDataRet != null)
			{
				if (protoType != null)
				{
					if (!protoType.IsAssignableFrom(prodDataRet.GetType()))
					{
						return false;
					}
				}
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}

		return true;
	}
}
