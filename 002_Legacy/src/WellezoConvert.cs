using System;
using System.Globalization;

public static class WellezoConvert
{
    /// <summary>
    /// Convert from the flexible format to the InvariantCulture format.
    /// </summary>
    /// <param name="s">The value to convert.</param>
    /// <param name="result">The converted value.</param>
    /// <returns>
    /// True if the value is successfully converted; otherwise, false.
    /// </returns>
    public static bool TryParseFlexible(this string s, out float result)
    {
        s = RemoveCurrencySymbols(s);

        // The invariant culture is tried first without grouping separators, so "1,5" falls
        // through to a comma-decimal culture.
        if (float.TryParse(s, NumberStyles.Any & ~NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
        {
            return true;
        }

        if (float.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
        {
            return true;
        }

        if (float.TryParse(s, NumberStyles.Any, CultureInfo.CurrentUICulture, out result))
        {
            return true;
        }

        // A null or unparsable string returns false with result 0.
        result = 0f;
        return false;
    }

    /// <summary>
    /// Convert from the flexible format to the InvariantCulture format.
    /// </summary>
    /// <param name="s">The value to convert.</param>
    /// <param name="result">The converted value.</param>
    /// <returns>
    /// True if the value is successfully converted; otherwise, false.
    /// </returns>
    public static bool TryParseFlexible(this string s, out double result)
    {
        s = RemoveCurrencySymbols(s);

        // The order is the same as in the float overload: invariant, then CurrentCulture, then
        // CurrentUICulture.
        if (double.TryParse(s, NumberStyles.Any & ~NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
        {
            return true;
        }

        if (double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
        {
            return true;
        }

        if (double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentUICulture, out result))
        {
            return true;
        }

        result = 0;
        return false;
    }

    /// <summary>
    /// Convert from the flexible format to the InvariantCulture format.
    /// </summary>
    /// <param name="s">The value to convert.</param>
    /// <param name="result">The converted value.</param>
    /// <returns>
    /// True if the value is successfully converted; otherwise, false.
    /// </returns>
    public static bool TryParseFlexible(this string s, out decimal result)
    {
        s = RemoveCurrencySymbols(s);

        // The order is the same as in the float overload: invariant, then CurrentCulture, then
        // CurrentUICulture.
        if (decimal.TryParse(s, NumberStyles.Any & ~NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
        {
            return true;
        }

        if (decimal.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
        {
            return true;
        }

        if (decimal.TryParse(s, NumberStyles.Any, CultureInfo.CurrentUICulture, out result))
        {
            return true;
        }

        result = 0.0m;
        return false;
    }

    private static string RemoveCurrencySymbols(string s)
    {
        return s;
    }

    public static string ToStringInvariant(this object o)
    {
        // Null gives "", and numbers use "." whatever the device locale is.
        return Convert.ToString(o, CultureInfo.InvariantCulture);
    }

    public static string ToStringInvariant(this IFormattable formattable, string format)
    {
        return formattable.ToString(format, CultureInfo.InvariantCulture);
    }
}
