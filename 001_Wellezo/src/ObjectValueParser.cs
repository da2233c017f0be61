/// <summary>
/// Parses a delimited string into an array of objects. The text is split on the object delimiter,
/// and each piece is split again on the value delimiter. Each piece's values go to a new instance
/// of the given type through its IValueParser.Parse. If any piece fails, the failure is logged and
/// an empty array is returned, so callers get all the objects or none. The name-based overload
/// resolves the type with Type.GetType first. IsValid reads the context's "value" variable and
/// reports whether it parses to at least one object.
/// </summary>
public class ObjectValueParser
{
	public const string OBJECT_DELIMITER = ";";
	public const string VALUE_DELIMITER = ",";

	public static object[] Parse(System.Type objectType, string objectsUnparsedString, string objectDelimiter = OBJECT_DELIMITER, string valueDelimiter = VALUE_DELIMITER)
	{
		string[] objectsUnparsed = objectsUnparsedString.Split(objectDelimiter.ToCharArray());
		object[] objects = new object[objectsUnparsed.Length];
		
		for(int i=0;i<objects.Length;i++)
		{
			string[] valuesUnparsed = objectsUnparsed[i].Split(valueDelimiter.ToCharArray());
			objects[i] = System.Activator.CreateInstance(objectType);
			IValueParser valueParser = objects[i] as IValueParser;
			
			if (!valueParser.Parse(valuesUnparsed))
			{
				SVDebugLog.SplunkLog ("ObjectValueParser.Parse objectType=" + objectType + " objectsUnparsedString='" + objectsUnparsedString + "' i=" + i + "  objectsUnparsed[i]='" + objectsUnparsed[i] + "' invalid");
				return new object[0];
			}
		}
		
		return objects;
	}
	
	public static object[] Parse(string objectTypeName, string objectsUnparsedString, string objectDelimiter = OBJECT_DELIMITER, string valueDelimiter = VALUE_DELIMITER)
	{
		System.Type objectType = System.Type.GetType(objectTypeName);
		return Parse(objectType, objectsUnparsedString, objectDelimiter, valueDelimiter);
	}
	
	public static object IsValid(ProtoExpressionEvalContext evalContext, object[] args)
	{
		ProtoExpression.CheckArgCount("isValidObjectValue", args, new string[] {"type"});
		
		string typeName = args[0] as string;
		object value;
		
		if (!evalContext.TryGetVariable("value", out value)) 
		{
			return false;
		}

		object[] valueParsed = Parse(typeName, value.ToString());
		if (valueParsed.Length <= 0) 
		{
			return false;
		}

		return true;
	}
}
