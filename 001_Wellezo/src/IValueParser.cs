/// <summary>
/// Defines a parser that takes an array of raw strings and reports success as a bool.
/// </summary>
public interface IValueParser 
{
	bool Parse(string[] unparsedValues);
}
