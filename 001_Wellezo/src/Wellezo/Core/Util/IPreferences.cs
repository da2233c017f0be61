namespace Wellezo.Core.Util
{
    /// <summary>
    /// Key-value store of typed settings; nothing persists unless Save is called.
    /// </summary>
    public interface IPreferences
    {
        /// <summary>
        /// Gets the int saved by SetInt.  Will crash if the value does not exist.
        /// </summary>
        /// <param name="key">The key used in SetInt.</param>
        int GetInt(string key);

        /// <summary>
        /// Gets the int saved by SetInt.
        /// </summary>
        /// <param name="key">The key used in SetInt.</param>
        /// <param name="defaultVal">The default value to be returned cannot find key.</param>
        int GetInt(string key, int defaultVal);

        /// <summary>
        /// Gets the value saved by SetLong.
        /// </summary>
        /// <param name="key">The key used in SetLong.</param>
        long GetLong(string key);

        /// <summary>
        /// Gets the value saved by SetLong, or the defaultValue if the key has no value.
        /// </summary>
        /// <param name="key">The key used in SetLong.</param>
        /// <param name="defaultVal">The default value to use.</param>
        long GetLong(string key, long defaultVal);

        /// <summary>
        /// Gets the float saved by setFloat.  Will crash if the value does not exist.
        /// </summary>
        /// <param name="key">The key used in setFloat.</param>
        float GetFloat(string key);

        /// <summary>
        /// Gets the float saved by setFloat.
        /// </summary>
        /// <param name="key">The key used in setFloat.</param>
        /// <param name="defaultVal">The default value to be returned cannot find key.</param>
        float GetFloat(string key, float defaultVal);

        /// <summary>
        /// Gets the String saved by SetString.  Will crash if the value does not exist.
        /// </summary>
        /// <param name="key">The key used in SetString.</param>
        string GetString(string key);

        /// <summary>
        /// Gets the String saved by SetString.
        /// </summary>
        /// <param name="key">The key used in SetString.</param>
        /// <param name="defaultVal">The default value to be returned cannot find key.</param>
        string GetString(string key, string defaultVal);

        /// <summary>
        /// Sets the key to the passed in value.
        /// </summary>
        /// <param name="key">A unique key to be used with GetInt to retrieve this value.</param>
        /// <param name="val">The value to be saved.</param>
        void SetInt(string key, int val);

        /// <summary>
        /// Sets the key to the passed in value.
        /// </summary>
        /// <param name="key">A unique key to be used with GetLong to retrieve this value.</param>
        /// <param name="val">The value to be saved.</param>
        void SetLong(string key, long val);

        /// <summary>
        /// Sets the key to the passed in value.
        /// </summary>
        /// <param name="key">A unique key to be used with GetFloat to retrieve this value.</param>
        /// <param name="val">The value to be saved.</param>
        void SetFloat(string key, float val);

        /// <summary>
        /// Sets the key to the passed in value.
        /// </summary>
        /// <param name="key">A unique key to be used with GetString to retrieve this value.</param>
        /// <param name="val">The value to be saved.</param>
        void SetString(string key, string val);

        /// <summary>
        /// Determines if a key/value pair exists at the specified key in the Preferences object.
        /// </summary>
        /// <param name="key">The key to be checked.</param>
        bool HasKey(string key);

        /// <summary>
        /// Deletes the key-value at the specified key from this Preferences object.
        /// </summary>
        void DeleteKey(string key);

        /// <summary>
        /// Clears all key-values from the Preferences object.
        /// </summary>
        void DeleteAll();

        /// <summary>
        ///  Saves the current state of the Preferences Object. If not called the 
        ///  Preferences values will be lost when Unity is closed.
        /// </summary>
        void Save();
    }
}
