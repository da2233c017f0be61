/*
 * Turns loosely typed parsed data into typed values: object dictionaries become long dictionaries,
 * and objects or lists are built through each type's own LoadJson, with null or default returned
 * on failure.
 */
using System;
using System.Collections.Generic;
using Legacy.Wellezo.Dravalin;

namespace Legacy.Wellezo.Dravalin
{
    public static class DataModelHelpers
    {
        public static Dictionary<string, long> ConvertDictionaryValuesToLong(Dictionary<string, object> dict)
        {
            if (dict == null)
            {
                return null;
            }

            Dictionary<string, long> converted = new Dictionary<string, long>();
            foreach (KeyValuePair<string, object> entry in dict)
            {
                // Convert.ToInt64 rounds fractions to even, so 2.5 becomes 2, and throws on
                // unconvertible values; source keys are already unique, so Add cannot collide.
                converted.Add(entry.Key, Convert.ToInt64(entry.Value));
            }

            return converted;
        }

        public static bool LoadJsonOrDefault<T>(object json, out T obj) where T : ILoadJson, new()
        {
            obj = new T();
            if (!obj.LoadJson(json))
            {
                // Drops the half-loaded instance so callers see no partial state.
                obj = default(T);
                return false;
            }

            return true;
        }

        public static List<T> ListFromJsonOrDefault<T>(List<object> json) where T : ILoadJson, new()
        {
            if (json == null)
            {
                return null;
            }

            List<T> list = new List<T>();
            foreach (object entry in json)
            {
                T obj = new T();
                if (!obj.LoadJson(entry))
                {
                    // One bad entry discards the whole list; an empty input yields an empty list.
                    return null;
                }

                list.Add(obj);
            }

            return list;
        }
    }
}
