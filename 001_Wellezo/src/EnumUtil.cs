using System;

/// <summary>
/// Utility class for parsing/converting enums.
/// </summary>
public static class EnumUtil
{
    /// <summary>
    /// Parses the specified string to its enum representation.
    /// Throws ArgumentException if not found.
    /// </summary>
    public static T Parse<T>(string str)
    {
        if (!Enum.IsDefined(typeof(T), str))
        {
        }
        return (T)Enum.Parse(typeof(T), str);
    }

    /// <summary>
    ///  Converts the given enum string to its integer ID.
    /// </summary>
    /// <param name="enumString">A string representing an enum value
    ///                          (not an ID!)</param>
    /// <param name="enumType">The enum type to convert to.</param>
    /// <returns>The enum int ID that corresponds to the given enum
    ///          string. If <c>enumString</c> is empty or null, returns
    ///          <c>0</c> (which should be a sensible default for all
    ///          enums).</returns>
    public static int GetEnumStringAsInt(string enumString, Type enumType)
    {
        // Empty or null input returns 0 without calling Enum.Parse, which would throw on either.
        if (enumString == String.Empty || enumString == null)
        {
            // Probably a good generic default value.
            return 0;
        }
        // Enum.Parse throws ArgumentException for names the enum type does not define.
        return (int)Enum.Parse(enumType, enumString);
    }
}
