using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using HTTP;

namespace System.Collections.Generic
{
    public static class WellezoUtil
    {

        #region TryGetValueOfType

        /// <summary>
        /// Tries to get the value at the specified key and cast it to the specified type.
        /// </summary>
        ///
        public static bool TryGetValueOfType<T>(this Dictionary<string, object> obj,
            string key, out T setValue)
        {
            // A key that maps to null returns false, because null is never "is T".
            object outobj = null;
            if (!obj.TryGetValue(key, out outobj))
            {
                setValue = default(T);
                return false;
            }
            else if (outobj is T)
            {
                setValue = (T)outobj;
                return true;
            }
            else
            {
                setValue = default(T);
                return false;
            }
        }
        #endregion

        #region GetOrDefault


        /// <summary>
        /// A stored null also returns defaultValue, since null fails the "is T" check.
        /// </summary>
        public static T GetOrDefault<T>(this Dictionary<string, T> obj,
            string key, T defaultValue = default(T))
        {

            if(!obj.ContainsKey(key))
            {
                return defaultValue;
            }
            
            object outobj = obj[key];

            if (!(outobj is T))
            {
                return defaultValue;
            }

            return (T)outobj;          
        }

        
        /// <summary>
        /// Finds a value from within a dictionary.  Follows a path of dictionary keys, separated by
        /// forward slashes '/', and returns the value if it can be found, or null otherwise.
        /// 
        /// Example:
        ///     Dictionary<string, object> description = localConfig.GetObjectAtPath("help/videoPlayback/description");
        /// 
        /// Example of Config:
        ///     {
        ///       "version": "1.1.3",
        ///       "help": {
        ///         "videoPlayback": {
        ///           "title": "Video Playback",
        ///           "description": "This is the description for video playback"
        ///         },
        ///        "locationServices": {
        ///          "title": "Location Services"
        ///          "description": "This is the description for location services"
        ///         }
        ///       }
        ///     }
        /// 
        /// </summary>
        /// <param name="dict">A dictionary of string keyed objects </param>
        /// <param name="path">Path to the object value, using '/' as the delimiter.</param>
        /// <returns>The object value at the specified path, or null</returns>
        public static object GetObjectAtPath(this Dictionary<string, object> dict, string path)
        {
            // Split never returns an empty array, so this guard never fires. "a/b" gives
            // ["a","b"], and an empty path gives [""].
            string[] keys = path.Split('/');
            if (keys.Length == 0)
            {
                return null;
            }

            // Loop through all but the last key
            Dictionary<string, object> traverseDict = dict;
            // Every key but the last must name a nested Dictionary<string, object>. A
            // BlobSaveDictionary or any other type ends the walk with null.
            for (int i = 0; i < keys.Length - 1; i++)
            {
                string currKey = keys[i];
                if (traverseDict.ContainsKey(currKey) &&
                    traverseDict[currKey] is Dictionary<string, object>)
                {
                    traverseDict = traverseDict[currKey] as Dictionary<string, object>;
                }
                else
                {
                    return null;
                }

            }

            return traverseDict.ContainsKey(keys.Last()) ? traverseDict[keys.Last()] : null;
        }


        /// <summary>
        /// The value at the key converted to T as Unbox converts it (a stored long read as an int,
        /// say); defaultValue when the key is missing or holds null.
        /// </summary>
        public static T GetOrDefault<T>(this Dictionary<string, object> obj, string key, T defaultValue = default(T))
        {
            object value;
            if (!obj.TryGetValue(key, out value) || value == null)
            {
                return defaultValue;
            }
            return Unbox<T>(value);
        }

        /// <summary>
        /// The value is parsed from its ToString text, so "True" and "false" work but 1 or "yes"
        /// throw. A key that is present with a null value is not treated as missing.
        /// </summary>
        public static bool GetOrDefault(this Dictionary<string, object> dict, string key, bool defaultValue)
        {
            object val;
            if (!dict.TryGetValue(key, out val)){ 
                return defaultValue;
            }

            bool result;
            if (!bool.TryParse(val.ToString(), out result))
            {
                SVDebugLog.SplunkLog("GetOrDefault failed bool.TryParse for key="
                    + key, string.Empty, string.Empty);
                throw new Exception("GetOrDefault failed bool.TryParse for key=" + key);
            }
            return result;
        }

        public static float GetOrDefault(this Dictionary<string, object> dict, string key, float defaultValue)
        {
            object val;
            if (!dict.TryGetValue(key, out val))
            {
                return defaultValue;
            }

            float result;
            // NumberStyles.Any with the invariant culture allows thousands separators, so "1,5"
            // parses as 15, not 1.5; a boxed number is therefore written out invariantly.
            if (!Single.TryParse(val.ToStringInvariant(), NumberStyles.Any, CultureInfo.InvariantCulture,out result))
            {
                SVDebugLog.SplunkLog("GetOrDefault failed Single.TryParse for key="
                    + key, string.Empty, string.Empty);
                throw new Exception("GetOrDefault failed Single.TryParse for key=" + key);
            }
            return result;
        }
        
        public static double GetOrDefault(this Dictionary<string, object> dict, string key, double defaultValue)
        {
            object val;
            if (!dict.TryGetValue(key, out val))
            {
                return defaultValue;
            }

            double result;
            if (!Double.TryParse(val.ToStringInvariant(), NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                SVDebugLog.SplunkLog("GetOrDefault failed double.TryParse for key="
                    + key, string.Empty, string.Empty);
                throw new Exception("GetOrDefault failed double.TryParse for key=" + key);
            }
            return result;
        }

        public static int GetOrDefault(this Dictionary<string, object> dict, string key, int defaultValue)
        {
            object val;
            if (!dict.TryGetValue(key, out val))
            {
                return defaultValue;
            }

            int result;
            // This parses with the current culture and integer style only. A boxed 3.0 prints as
            // "3" and passes, but 3.5 prints as "3.5" and throws.
            if (!Int32.TryParse(val.ToString(), out result))
            {
                SVDebugLog.SplunkLog("GetOrDefault failed Int32.TryParse for key="
                    + key, string.Empty, string.Empty);
                throw new Exception("GetOrDefault failed Int32.TryParse for key=" + key);
            }
            return result;
        }

        public static uint GetOrDefault(this Dictionary<string, object> dict, string key, uint defaultValue)
        {
            object val;
            if (!dict.TryGetValue(key, out val))
            {
                return defaultValue;
            }
            // A boxed long is wrapped rather than range checked: -1L gives 4294967295, and
            // 4294967296L gives 0.
            if (val is long)
            {
                return unchecked((uint)(long)val);
            }

            uint result;
            if (!UInt32.TryParse(val.ToString(), out result))
            {
                SVDebugLog.SplunkLog("GetOrDefault failed UInt32.TryParse for key="
                    + key, string.Empty, string.Empty);
                throw new Exception("GetOrDefault failed UInt32.TryParse for key=" + key);
            }
            return result;
        }

        public static long GetOrDefault(this Dictionary<string, object> dict, string key, long defaultValue)
        {
            object val;
            if (!dict.TryGetValue(key, out val))
            {
                return defaultValue;
            }

            long result;
            if (!Int64.TryParse(val.ToString(), out result))
            {
                SVDebugLog.SplunkLog("GetOrDefault failed Int64.TryParse for key="
                    + key, string.Empty, string.Empty);
                throw new Exception("GetOrDefault failed Int64.TryParse for key=" + key);
            }
            return result;
        }
        
        public static string GetOrDefault(this Dictionary<string, object> dict, string key, string defaultValue)
        {
            object val;
            if (!dict.TryGetValue(key, out val))
            {
                return defaultValue;
            }

            // A key that is present with a null value gives "" rather than defaultValue, because
            // Convert.ToString turns null into an empty string.
            return val.ToStringInvariant();
        }
        
        public static bool? GetNullableBoolean(this Dictionary<string, object> dict, string key, bool? defaultValue = null)
        {
            object val;
            if (!dict.TryGetValue(key, out val))
            {
                return defaultValue;
            }

            // The Convert calls below return false or 0 for a stored null, so a nullable result
            // only comes from a missing key.
            return Convert.ToBoolean(val);
        }

        public static float? GetNullableSingle(this Dictionary<string, object> dict, string key, float? defaultValue = null)
        {
            object val;
            if (!dict.TryGetValue(key, out val))
            {
                return defaultValue;
            }

            return Convert.ToSingle(val, CultureInfo.InvariantCulture.NumberFormat);
        }
        
        public static double? GetNullableDouble(this Dictionary<string, object> dict, string key, double? defaultValue = null)
        {
            object val;
            if (!dict.TryGetValue(key, out val))
            {
                return defaultValue;
            }

            return Convert.ToDouble(val, CultureInfo.InvariantCulture.NumberFormat);
        }
        
        public static int? GetNullableInt32(this Dictionary<string, object> dict, string key, int? defaultValue = null)
        {
            object val;
            if (!dict.TryGetValue(key, out val))
            {
                return defaultValue;
            }

            // Convert.ToInt32 rounds a double to even, so 2.5 gives 2 and 3.5 gives 4. A string
            // here is parsed with the current culture.
            return Convert.ToInt32(val);
        }

        public static uint? GetNullableUInt32(this Dictionary<string, object> dict, string key, uint? defaultValue = null)
        {
            object val;
            if (!dict.TryGetValue(key, out val))
            {
                return defaultValue;
            }

            // This wraps a long in the same way the non-nullable uint overload does. Other values
            // go through Convert.ToUInt32, which throws OverflowException for negatives.
            if (val is long)
            {
                return unchecked((uint)(long)val);
            }

            return Convert.ToUInt32(val);
        }

        public static long? GetNullableInt64(this Dictionary<string, object> dict, string key, long? defaultValue = null)
        {
            object val;
            if (!dict.TryGetValue(key, out val))
            {
                return defaultValue;
            }

            return Convert.ToInt64(val);
        }

        /// <summary>
        /// Tries to get the dictionary stored at the key of this object.  
        /// 
        /// Lazy retrieval and population is supported only for Blob Data.
        /// </summary>
        public static Dictionary<string, object> GetDictionary(this Dictionary<string, object> dict,
            string key)
        {
            object val = null;

            if (!dict.TryGetValue(key, out val))
            {
                return null;
            }

            if (val == null)
            {
                return null;
            }

            // A plain dictionary is checked before the BlobSaveDictionary wrapper, whose
            // InternalDictionary is returned in its place.
            Dictionary<string,object> retVal = val as Dictionary<string, object> ;

            if (retVal == null)
            {
                BlobSaveDictionary valDict = val as BlobSaveDictionary;
                if(valDict != null)
                {
                    retVal = valDict.InternalDictionary;
                }
            }

            //If we found it return it
            if(retVal != null)
            {
                return retVal;
            }

            //In some cases we could end up with an empty list instead of an empty dictionary,
            //We know this is here because we don't support serializing with empty dictionaries
            //Since there is no data it should be okay to just return an empty dictionary.
            List<object> emptyListTest = val as List<object>;

            // Only an empty list maps to a new empty dictionary. That dictionary is not stored
            // back, so entries added to it never reach dict. A non-empty list falls through and
            // throws.
            if((emptyListTest!= null)?emptyListTest.Count == 0 : false)
            {
                return (new Dictionary<string,object>());
            } 

            throw new InvalidCastException("GetDictionary(\"" + key + "\") -- Type is actually: " 
                + val.GetType().Name);
        }

        /// <summary>
        /// Tries to get the dictionary stored at the key of this object.  
        /// 
        /// Lazy retrieval and population is supported only for Blob Data.
        /// </summary>
        public static Dictionary<T, K> GetDictionary<T, K>(this Dictionary<string, object> dict,
            string key)
        {
            object val = null;

            // Note: We use types for K and T in order to properly deserialize T as integer easily enough.
                        
            if (!dict.TryGetValue(key, out val))
            {
                return null;
            }

            if (val == null)
            {
                return null;
            }

            Dictionary<string, object> outDictionary = val as Dictionary<string, object>;

            if (outDictionary == null)
            {
                BlobSaveDictionary blobDict = val as BlobSaveDictionary;
                if (blobDict != null)
                {
                    outDictionary = blobDict.InternalDictionary;
                }
            }

            if(outDictionary != null)
            {
                // The result is always a new dictionary. String keys are converted through
                // Unbox<T>, so with T as int, "5" becomes 5. If two keys convert to the same
                // value, such as "1" and "01", the later one overwrites the earlier.
                Dictionary<T, K> returnDict = new Dictionary<T, K>();
                foreach(var kvp in outDictionary)
                {
                    T outKey = Unbox<T>(kvp.Key);
                    K value = Unbox<K>(kvp.Value);
                    returnDict[outKey] = value;
                }
                return returnDict;
            } 
            
            // In some cases we could end up with an empty list instead of an empty dictionary,
            // We know this is here because we don't support serializing with empty dictionaries
            // Since there is no data it should be okay to just return an empty dictionary.
            List<K> emptyListTestOfK = val as List<K>;
            // List<K> is tested before List<object>, so an empty typed list is also accepted.
            if (emptyListTestOfK != null && emptyListTestOfK.Count == 0)
            {
                return (new Dictionary<T, K>());
            }

            List<object> emptyListTest = val as List<object>;
            if (emptyListTest != null && emptyListTest.Count == 0)
            {
                return (new Dictionary<T, K>());
            }

            throw new InvalidCastException("GetDictionary(\"" + key + "\") -- Type is actually: "
                + val.GetType().Name);
        }
        
        /// <summary>
        /// Tries to get the list stored at the key of this object.  
        /// 
        /// Lazy retrieval and population is supported only for Blob Data.
        /// </summary>
        public static List<Dictionary<string, object>> GetList(this Dictionary<string, object> dict,
            string key)
        {
            return dict.GetList<Dictionary<string, object>>(key);
        }

        /// <summary>
        /// Only exact types map to a tag. Nullable types such as int?, and every other type, give
        /// NONE and so get a plain cast in Unbox.
        /// </summary>
        public static UNBOX_TYPE GetUnboxType<T>()
        {
            if (typeof(T) == typeof(short))
            {
                return UNBOX_TYPE.SHORT;
            }

            if (typeof(T) == typeof(ushort))
            {
                return UNBOX_TYPE.USHORT;
            }

            if (typeof(T) == typeof(int))
            {
                return UNBOX_TYPE.INT;
            }

            if (typeof(T) == typeof(uint))
            {
                return UNBOX_TYPE.UINT;
            }

            if (typeof(T) == typeof(long))
            {
                return UNBOX_TYPE.LONG;
            }

            if (typeof(T) == typeof(ulong))
            {
                return UNBOX_TYPE.ULONG;
            }

            if (typeof(T) == typeof(float))
            {
                return UNBOX_TYPE.FLOAT;
            }

            if (typeof(T) == typeof(double))
            {
                return UNBOX_TYPE.DOUBLE;
            }

            if (typeof(T) == typeof(decimal))
            {
                return UNBOX_TYPE.DECIMAL;
            }

            if (typeof(T) == typeof(string))
            {
                return UNBOX_TYPE.STRING;
            }

            return UNBOX_TYPE.NONE;
        }

        public static T Unbox<T>(object box, UNBOX_TYPE type = UNBOX_TYPE.UNKNOWN)
        {
            // A null box gives default(T): 0 for numbers and null for string.
            if (box == null)
            {
                return default(T);
            }

            if (type == UNBOX_TYPE.UNKNOWN)
            {
                type = GetUnboxType<T>();
            }

            // Each numeric case first unboxes the exact type to skip Convert. Otherwise Convert
            // widens or narrows the value, for example a boxed long 5 to int 5, and throws
            // OverflowException when it is out of range.
            switch(type)
            {
                case UNBOX_TYPE.SHORT:
                    if (box is short)
                    {
                        return (T)box;
                    }

                    // The cast through object is required because a short cannot be cast straight
                    // to a generic T. It only succeeds when T really is the type the tag names, so
                    // a tag that does not match T throws InvalidCastException.
                    return (T)(object)Convert.ToInt16(box);

                case UNBOX_TYPE.USHORT:
                    if (box is ushort)
                    {
                        return (T)box;
                    }

                    return (T)(object)Convert.ToUInt16(box);

                case UNBOX_TYPE.INT:
                    if (box is int)
                    {
                        return (T)box;
                    }

                    return (T)(object)Convert.ToInt32(box);

                case UNBOX_TYPE.UINT:
                    if (box is uint)
                    {
                        return (T)box;
                    }

                    return (T)(object)Convert.ToUInt32(box);

                case UNBOX_TYPE.LONG:
                    if (box is long)
                    {
                        return (T)box;
                    }

                    return (T)(object)Convert.ToInt64(box);

                case UNBOX_TYPE.ULONG:
                    if (box is ulong)
                    {
                        return (T)box;
                    }

                    return (T)(object)Convert.ToUInt64(box);

                case UNBOX_TYPE.FLOAT:
                    if (box is float)
                    {
                        return (T)box;
                    }

                    return (T)(object)Convert.ToSingle(box);

                case UNBOX_TYPE.DOUBLE:
                    if (box is double)
                    {
                        return (T)box;
                    }

                    return (T)(object)Convert.ToDouble(box);

                case UNBOX_TYPE.DECIMAL:
                    if (box is decimal)
                    {
                        return (T)box;
                    }

                    return (T)(object)Convert.ToDecimal(box);

                case UNBOX_TYPE.STRING:
                    if (box is string)
                    {
                        return (T)box;
                    }

                    return (T)(object)box.ToString();

                case UNBOX_TYPE.NONE:
                default:
                    // With NONE, a boxed long read as int? throws InvalidCastException, because
                    // unboxing needs the exact type.
                    return (T)box;
            }
        }
        
        
        /// <summary>
        /// Tries to find the list stored at the given key in the specified dictionary.  
        /// 
        /// Lazy retrieval and population is supported only for Blob Data.
        /// 
        /// This function will throw an exception if an invalid cast occurs.  
        /// </summary>
        /// 
        public static  List<T> GetList<T>(this Dictionary<string, object> dict,
            string key)
        {
            object val;
            if (!dict.TryGetValue(key, out val))
            {
                return null;
            }

            if (val == null)
            {
                return null;
            }

            // A stored List<T> is returned as the same instance, so edits affect dict. Every other
            // accepted form returns a new list.
            if (val is List<T>)
            {
                return (List<T>)val;
            }

            List<object> retVal = val as List<object>; ;
            if (retVal == null)
            {
                BlobSaveList valList = val as BlobSaveList;
                if (valList != null)
                {
                    retVal = valList.InternalList;
                }
            }

            if (retVal != null)
            {
                // The tag is worked out once here, before the loop, so Unbox does not repeat the
                // type checks for each element.
                UNBOX_TYPE type = GetUnboxType<T>();

                List<T> copy = new List<T>(retVal.Count);
                foreach (object obj in retVal)
                {
                    T val2 = Unbox<T>(obj, type);
                    copy.Add(val2);
                }

                return copy;
            }

            //In some cases we could end up with an empty dictionary instead of an empty list,
            //We know this is here because we don't support serializing with empty dictionaries
            //Since there is no data it should be okay to just return an empty list.
            Dictionary<string, object> emptyDictTest = val as Dictionary<string, object>;
            // An empty dictionary becomes a new empty list. A non-empty dictionary falls through
            // and throws.
            if ((emptyDictTest != null) ? (emptyDictTest.Count == 0) : false)
            {
                return (new List<T>(0));
            } 

            throw new InvalidCastException("GetList(\"" + key + "\") -- Type is actually: "
                + val.GetType().Name);
        }        

        #endregion

        /// <summary>
        /// Gets the value at the key cast to the specified type.  Throws if the key is missing
        /// or the value has another type.
        /// </summary>
        public static T GetOrThrow<T>(this Dictionary<string, object> obj,
            string key)
        {
            if (!obj.ContainsKey(key))
            {
                throw new Exception("Expected argument " + key + " of type " + typeof(T).Name);
            }

            object val =  obj[key];

            try{
                // This is a plain cast, so a value type must be boxed as exactly T: a boxed long
                // read as int throws. A stored null passes for reference types.
                return (T)val;
            } catch(InvalidCastException) {
                throw new Exception("Expected argument " + key + " to have type " + typeof(T).Name + " but had type " + val.GetType().Name);
            }
        }

        #region GetOrParse
        /// <summary>
        /// Get or parse a long
        /// will throw exception if value is not of type long or string
        /// </summary>
        public static long GetOrParseLongOrThrow(this Dictionary<string, object> obj,
            string key)
        {
            if (!obj.ContainsKey(key))
            {
                throw new Exception("Expected argument " + key + " of type " + typeof(long).Name + " or string.");
            }

            object val = obj[key];

            // Convert.ToInt64 accepts a number string parsed in the invariant culture and rounds
            // doubles to even, so 2.5 gives 2. A stored null gives 0.
            return Convert.ToInt64(val, CultureInfo.InvariantCulture);
 
        }
        #endregion

        
        #region Unique ID Generation

        /// <summary>
        /// 32 hex characters carry 128 random bits.
        /// </summary>
        static int ANON_PASSWORD_SIZE = 32;

        static char[] ANON_PASSWORD_CHARS = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f'};

        // Random GUID generation.
        public static string GeneratePsuedoGuid()
        {
            StringBuilder sb = new StringBuilder();

            byte[] randomBytes = new byte[ANON_PASSWORD_SIZE];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(randomBytes);
            }

            for (int i = 0; i < ANON_PASSWORD_SIZE; ++i)
            {
                // 256 is a multiple of 16, so the modulo keeps all 16 characters equally likely.
                int c = randomBytes[i] % ANON_PASSWORD_CHARS.Length;
                sb.Append(ANON_PASSWORD_CHARS[c]);
            }
            return sb.ToStringInvariant();
        }

        public static string[] GetVersionNumbers()
        {
            string opString = SystemInfo.operatingSystem;
            Regex r = new Regex(" ");
            string[] devicePairs = new string[]{};
            string[] versionTokens = new string[] { };
            try
            {
                // A null OS string throws inside Regex and returns the empty array. An empty
                // string gives [""], so the Length check below always passes.
                devicePairs = r.Split(opString);
            }
            catch (Exception)
            {
                return devicePairs;
            }

            if (devicePairs.Length > 0)
            {
                string lastEntry = devicePairs[devicePairs.Length - 1];
                try
                {
                    // This splits the last space-separated token on dots, so "Name 10.3.1" gives
                    // ["10","3","1"].
                    versionTokens = Regex.Split(lastEntry, @"\.");
                }
                catch (Exception)
                {
                    return versionTokens;
                }
            }
            return versionTokens;
        }

        /// <summary>
        /// Stable cross-platform unique identifier generator.  Generates a GUID as a hex hash of the device ID combined
        /// with the current time ticks.
        /// </summary>
        public static string GenerateDeviceAndTimeHashGuid()
        {
            // The tick count makes ids from the same device differ over time. Two calls within one
            // tick would give the same id.
            string input = SVSystemInfo.deviceUniqueIdentifier + SVDateTime.Now.Ticks;

            byte[] hashBytes;
            using (SHA1 hasher = SHA1.Create())
            {
                hashBytes = hasher.ComputeHash(Encoding.UTF8.GetBytes(input));
            }

            StringBuilder stringBuilder = new StringBuilder(hashBytes.Length * 2); // two hex characters per byte

            // SHA-1 gives 20 bytes, so the id has 40 characters.
            foreach (byte b in hashBytes)
            {
                int leftNybble = (b >> 4) & 0xf;
                int rightNybble = b & 0xf;

                // The low nybble is written first, so byte 0x3c becomes "c3". Swapping the order
                // would change every generated id.
                stringBuilder.Append(ANON_PASSWORD_CHARS[rightNybble]);
                stringBuilder.Append(ANON_PASSWORD_CHARS[leftNybble]);
            }

            return stringBuilder.ToStringInvariant();
        }
        #endregion Unique ID Generation

        /// <summary>
        /// Convert DateTime to Unix Time
        /// </summary>
        public static long ToUnixTime(DateTime date)
        {
            DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Local and Unspecified kinds are shifted to UTC first. Convert.ToInt64 rounds half to
            // even, so 1.5 s gives 2. For example, 00:01:00 UTC on the epoch day gives 60.
            return Convert.ToInt64((date.ToUniversalTime() - EPOCH).TotalSeconds);
        }

        /// <summary>
        /// The current time, in Unix time.
        /// </summary>
        public static long CurrentUnix()
        {
            return ToUnixTime(SVDateTime.Now.ToUniversalTime());
        }

        public static void DiagnoseRequestResponse(
            HTTP.Request request, bool success, bool showResponseHeaders, Dictionary<HTTP.Request, string> invokeTrace)
        {
            StringBuilder debugMsg = new StringBuilder();

            // For POST requests, it can be handy to see the body we sent.
            if (request.bytes != null)
            {
                // The body is decoded as UTF-8, matching how ZSRRequest encodes it.
                debugMsg.AppendFormat("ZSR Diag >>> {0} {1}  Payload: {2}\n",
                    request.method, request.uri, Encoding.UTF8.GetString(request.bytes, 0, request.bytes.Length));
            }
            else
            {
                debugMsg.AppendFormat("ZSR Diag >>> {0} {1}\n", request.method, request.uri);
            }

            foreach (string key in request.headers.Keys)
            {
                foreach (string val in request.headers.GetAll(key))
                {
                    debugMsg.AppendFormat("request.header: {0} = {1}\n", key, val);
                }
            }

            if (request != null && request.exception != null)
            {
                debugMsg.AppendFormat("request.exception = {0}\n", request.exception);
            }

            HTTP.Response response = request == null ? null : request.response;
            if (response == null)
            {
                debugMsg.AppendLine("request.response == null");
            } else {
                debugMsg.AppendFormat("response.Text = {0}\n", response.Text);
                if (string.IsNullOrEmpty(response.Text))
                {
                    // Bytes are printed only when the text is empty, as spaced hex such as "0A
                    // 1F".
                    debugMsg.AppendFormat("response.Bytes = [{0}]\n", BitConverter.ToString(response.Bytes).Replace('-', ' '));
                }

                if (showResponseHeaders)
                {
                    foreach (string key in response.headers.Keys)
                    {
                        foreach (string val in response.headers.GetAll(key))
                        {
                            debugMsg.AppendFormat("response.header: {0} = {1}\n", key, val);
                        }
                    }
                }
            }

            string debugTrace;
            // The trace is looked up by the same request instance used as the key when the call
            // was made.
            if (invokeTrace != null && invokeTrace.TryGetValue(request, out debugTrace))
            {
                debugMsg.AppendFormat("\nOriginating call site (callback call stack is further down):\n{0}", debugTrace);
            }

            Debug.Log(debugMsg.ToString());
        }         

        /// <summary>
        /// Tags for casting boxed objects cast using dynamic reflection.
        /// 
        /// The UNKNOWN type will cause the Unbox function to derive the same information itself.
        /// The others exist to try to help the compiler to look up the correct casting policy
        /// without a dynamic check.
        /// 
        /// The "NONE" type will be treated as though it were an unknown quantity and no special casting
        /// will be performed.
        /// 
        /// </summary>
        public enum UNBOX_TYPE
        {
            /// <summary>
            /// UNKNOWN is the default value of 0, so Unbox works out the type itself when no tag is
            /// given.
            /// </summary>
            UNKNOWN,
            SHORT,
            USHORT,
            INT,
            UINT,
            LONG,
            ULONG,
            FLOAT,
            DOUBLE,
            DECIMAL,
            STRING,
            NONE
        }
    }
}
