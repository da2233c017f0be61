using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Ionic.Zlib;

/// <summary>
/// Singleton component. Start assigns DefaultLocale to Locale, and every change of Locale reloads
/// and merges that locale's string catalogs, then raises LocaleChanged.
/// </summary>
public sealed class ZLocManager : MonoBehaviour
{
	// get handles on the required singletons
	public static ZLocManager Instance = null;

	/// <summary>An evergreen list of all languages currently supported in the game</summary>
	public static readonly List<KeyValuePair<string, string>> _languageLocale = new List<KeyValuePair<string, string>>();
	
	/// <summary>A dictionary to easily transform a standard locale into a translated string</summary>
	public static readonly Dictionary<string, string> _languageLocaleTranslation = new Dictionary<string, string>();
	
	/// <summary>A dictionary to easily map a language to its defaultlocale</summary>
	public static readonly Dictionary<string, string> _languageToLocale = new Dictionary<string, string>();


	private const string kLogCategory = "zLoc";
	private const string kDefaultLanguageLocale = "en_US";

	/// <summary>A reference to the current locale</summary>
	private string _locale = null;

	/// <summary>A reference to the default locale based on the platform locale</summary>
	private static string _defaultLocale = null;
	
	/// <summary>The operating system locale</summary>
	private static string _deviceLocale = null;

	/// <summary>The operating system language</summary>
	private static string _deviceLanguage = null;

	/// <summary>The operating system country</summary>
	private static string _deviceCountryCode = null;


	/// <summary>A reference to the preferred language</summary>
	private static SystemLanguage _preferredLanguage = SystemLanguage.Unknown;

	//////////////////////////////////////////////////////////////////////////////////////////

	static ZLocManager()
	{		
		// Each locale code may be registered only once. A duplicate makes the dictionary Add throw
		// inside the static constructor, and the type then fails to initialize.
		AddLanguageLocale( "English"			,   kDefaultLanguageLocale	    , "English" );
		AddLanguageLocale( "Danish"				,   "da_DK"						, "Dansk" );
		AddLanguageLocale( "Dutch"				,   "nl_NL"						, "Nederlands" );
		AddLanguageLocale( "French"				,   "fr_FR"						, "Fran\u00E7ais" );
		AddLanguageLocale( "German"				,   "de_DE"						, "Deutsch" );
		AddLanguageLocale( "Italian"			,   "it_IT"						, "Italiano" );
		AddLanguageLocale( "Japanese"			,   "ja_JP"						, "\u65E5\u672C\u8A9E" ); // 日本語
		AddLanguageLocale( "Korean"				,   "ko_KR"						, "\uD55C\uAD6D\uC5B4"); // 한국어
		AddLanguageLocale( "Norwegian"			,   "nb_NO"						, "Norsk" );
		AddLanguageLocale( "Portuguese"			,   "pt_BR"						, "Portugu\u00EAs" );
		AddLanguageLocale( "Russian"			,   "ru_RU"						, "\u0420\u0443\u0441\u0441\u043A\u0438\u0439" ); // Русский
		AddLanguageLocale( "Spanish"			,   "es_ES"						, "Espa\u00F1ol" );
		AddLanguageLocale( "Swedish"			,   "sv_SE"						, "Svenska" );
		AddLanguageLocale( "Simplified Chinese"	,   "zh_CN"						, "\u7B80\u4F53\u4E2D\u6587" );
		AddLanguageLocale( "Traditional Chinese",   "zh_TW"						, "\u7E41\u9AD4\u4E2D\u6587" );		


		//----------------------------------------------------------------------------//

		_languageToLocale.Add( "en", kDefaultLanguageLocale );
		_languageToLocale.Add( "da", "da_DK" );
		_languageToLocale.Add( "nl", "nl_NL" );
		_languageToLocale.Add( "fr", "fr_FR" );
		_languageToLocale.Add( "de", "de_DE" );
		_languageToLocale.Add( "it", "it_IT" );
		_languageToLocale.Add( "ja", "ja_JP" );
		_languageToLocale.Add( "ko", "ko_KR" );
		_languageToLocale.Add( "nb", "nb_NO" );
		_languageToLocale.Add( "pt", "pt_BR" );
		_languageToLocale.Add( "ru", "ru_RU" );
		_languageToLocale.Add( "es", "es_ES" );
		_languageToLocale.Add( "sv", "sv_SE" );
		// DefaultLocale treats these keys as prefixes of the lowercased device locale and takes
		// the first hit, so no key may be a prefix of another. Chinese keys carry a region or
		// script because "zh" alone cannot choose between zh_CN and zh_TW. For example,
		// "zh_Hant_HK" maps to zh_TW, while a bare "zh" matches nothing and ends up as en_US.
		_languageToLocale.Add( "zh_cn", "zh_CN" );
		_languageToLocale.Add( "zh_sg", "zh_CN" );
		_languageToLocale.Add( "zh_hans", "zh_CN" );
		_languageToLocale.Add( "zh_chs", "zh_CN" );
		_languageToLocale.Add( "zh_tw", "zh_TW" );
		_languageToLocale.Add( "zh_hk", "zh_TW" );
		_languageToLocale.Add( "zh_mo", "zh_TW" );
		_languageToLocale.Add( "zh_hant", "zh_TW" );
		_languageToLocale.Add( "zh_cht", "zh_TW" );
	}

	public ZLocManager()
	{
		//singleton
		if (this.GetType() == typeof (ZLocManager))
		{
			ZLocManager.Instance = this;
		}
	}
	
	//--------------------------------------------------------------------------------------------//

	private static void AddLanguageLocale( string nameInEnglish, string localeCode, string nameInNativeLang )
	{
		_languageLocale.Add( new KeyValuePair<string, string>(nameInEnglish, localeCode) );
		_languageLocaleTranslation.Add( localeCode, nameInNativeLang );
	}

	//--------------------------------------------------------------------------------------------//

	/// <summary>A symbolic delegate that occurs when the locale changes</summary>
	public delegate void LocaleChangedHandler();

	/// <summary>A symbolic event that occurs when the locale changes</summary>
	public static event LocaleChangedHandler LocaleChanged;
	
	/// <summary>A function to demark that the locale changed</summary>
	public static void RaiseLocaleChanged ()
	{
		// The event field is null when there are no subscribers. Handlers run synchronously in
		// subscription order, and an exception from one skips the rest.
		if (LocaleChanged != null)
		{
			LocaleChanged();
		}
	}

	//--------------------------------------------------------------------------------------------//

	/// <summary>A function to set and get the current language locale</summary>
	public string Locale
	{
		set
		{
			// Assigning the current value does nothing: no reload and no LocaleChanged.
			if (_locale != value)
			{
				_locale = value;
				LoadConfigureLocalizer();
			}
		}
		get
		{
			return _locale;
		}
	}
	 
	public static string DefaultLocale
	{
		get
		{
			if (_defaultLocale == null)
			{
				// Computed once and cached, so a later change of device locale is not picked up.
				// DeviceLocale must be non-null here, or ToLower throws.
				_defaultLocale = DeviceLocale.ToLower();
				bool found = false;

				foreach(KeyValuePair<string, string>kvp in _languageToLocale)
				{
					if (_defaultLocale.StartsWith(kvp.Key))
					{
						found = true;
						_defaultLocale = kvp.Value;
						break;
					}
				}
			
				if (!found)
				{
					_defaultLocale = kDefaultLanguageLocale;
				}
			}

			return _defaultLocale;
		}
	}

	//--------------------------------------------------------------------------------------------//

	/// <summary>A function to retrieve the operating system language locale</summary>
	public static string DeviceLocale
	{
		get
		{
			if (_deviceLocale == null)
			{
				RefreshDeviceLocale();
			}
			
			return _deviceLocale;
		}
	}

	//--------------------------------------------------------------------------------------------//

	/// <summary>A function to retrieve the language code of the current locale</summary>
	public string Language
	{
		get
		{
			string lang = null;
			string locale = Locale;
			if(!string.IsNullOrEmpty(locale))
			{
				// Assumes a two-letter language code. "zh_CN" and "zh_TW" both give "zh", and a
				// locale shorter than two characters would throw.
				lang = locale.Substring(0,2);
			}
			return lang;
		}
	}

	/// <summary>A function to retrieve the operating system langauge</summary>
	public static string DeviceLanguage
	{
		get
		{
			if (_deviceLanguage == null)
			{
				RefreshDeviceLocale();
			}
			
			return _deviceLanguage;
		}
	}

	public static string DeviceCountryCode
	{
		get
		{
			if (_deviceCountryCode == null)
			{
				RefreshDeviceLocale();
			}
			
			return _deviceCountryCode;
		}
	}

	private static void RefreshDeviceLocale()
	{
		_deviceLocale = SVPlugin.GetDefaultLocale();
		// If the plugin returns null or empty, language and country stay unset, so their getters
		// query the plugin again on every access.
		if (!string.IsNullOrEmpty(_deviceLocale))
		{
			// Android retrieves  language_COUNTRY. iOS retrieves language-Country.
			// Replace the '-' with '_' to keep it consistent with our bundle naming convention
			_deviceLocale = _deviceLocale.Replace('-', '_');
			
			GetLocaleFields(_deviceLocale, out _deviceLanguage, out _deviceCountryCode);
		}
	}

	public static void GetLocaleFields(string locale, out string language, out string countryCode)
	{
		language = string.Empty;
		countryCode = string.Empty;
		if (!string.IsNullOrEmpty(locale))
		{
		
			//find the position of the '_' separating language and country code.
			// There can be values like en_US or en_POSIX and there can be more 
			// than one '_'. So use LastIndexOf to find its exact location.
			int separatorPos = locale.LastIndexOf('_');					
			if(separatorPos == -1)
			{
				language = locale;
			}
			else
			{
				language = locale.Substring(0, separatorPos);
				countryCode = locale.Substring(separatorPos + 1);
			}				
		}
	}
	public static SystemLanguage PreferredLanguage
	{
		get
		{
			if (_preferredLanguage == SystemLanguage.Unknown)
			{
				_preferredLanguage = Application.systemLanguage;			
			}
			return _preferredLanguage;
		}
	}

	//Unity Messages

	private void OnDestroy()
	{
		Instance = null;
	}

	//======================================================================================
	private void Start()
	{
		Locale = DefaultLocale;
	}

	//--------------------------------------------------------------------------------------------//

	private List<ProtoLanguage> GetTopLevelMultiscopeEntries(string id)
	{	
		// Downloaded catalogs take precedence. If any downloaded path contains the locale tag,
		// only those files are used, in list order, and no built-in or event catalog is loaded.
		List<ProtoLanguage> ret = new List<ProtoLanguage>(0);

		//look to see if we downloaded it in the patcher
		if (SVAssetManager.DownloadedLocalePaths.Count > 0)
		{
			foreach (string asset in SVAssetManager.DownloadedLocalePaths)
			{
				// The downloaded path is the full path and not the same as the asset name since 
				// we don't know the correct relative path. So, we use the locale tag "id" (e.g. "en_US") to guess.
				// This code won't be able to find en_US when a locale code does not exist.
				if (asset.Contains(id))
				{
					LoadBytes(ret, asset, File.ReadAllBytes(asset));
				}
			}			

			// found a matching bundle
			if (ret.Count > 0)
			{
				return ret;
			}
		}

		// Load Catalog first
		LoadAsset(ret, "Localization/" + id);

		// Find component catalogs based on event number.
		//  - assume number of live events is less than 999
		//    and the component catalog ids never skip numbers
		for (int count = 1; count < 999; count++)
		{
			// Count 7 with id "fr_FR" gives "Localization/Event007/fr_FR@Event007".
			string assetName = string.Format("Localization/Event{0:D3}/" + id + "@Event{0:D3}", count);

			// Scanning stops at the first missing number, so a gap hides every later event
			// catalog. A missing base catalog does not stop this loop.
			if (!LoadAsset(ret, assetName))
			{
				// file not found, bail early
				break;
			}
		}

		return ret;

	}

	private bool LoadAsset(List<ProtoLanguage> ret, string assetName)
	{
		TextAsset loadedLanguageAsset = SVAssetManager.Load<TextAsset>(assetName);

		if (loadedLanguageAsset == null)
		{
			return false;
		}

		LoadBytes(ret, assetName, loadedLanguageAsset.bytes);

		return true;

	}
	
	private void LoadBytes(List<ProtoLanguage> ret, string filename, byte[] fileBytes)
	{
		// Make a session lang proto and add it to the ret list.
		ProtoLanguage sessionLanguage = new ProtoLanguage();
		sessionLanguage.id = filename;
		sessionLanguage.data = fileBytes;
		ret.Add(sessionLanguage);
	}

	/// <summary>A function to localize and configure the localizer and localization</summary>
	private void LoadConfigureLocalizer()
	{
		List<ProtoLanguage> scopedLanguages = GetTopLevelMultiscopeEntries(_locale);
		if (scopedLanguages.Count > 0)
		{
			Legacy.Wellezo.Dravalin.ZLocalization.StringPackage combinedPackage = CombineAll(scopedLanguages);
			new Legacy.Wellezo.Dravalin.ZLocalization.Command.ConfigureLocalization().Execute(_locale, combinedPackage);
			RaiseLocaleChanged();
		}
		else // didn't find any scoped localization language files, fall back to old-style
		{
			// Fallback form: a single asset named by the bare locale, passed on as text without
			// decompression.
			TextAsset localization = SVAssetManager.Load<TextAsset>(_locale);
			if (null != localization)
			{
				new Legacy.Wellezo.Dravalin.ZLocalization.Command.ConfigureLocalization().Execute(_locale, localization.text);
				RaiseLocaleChanged();
			}
			else
			{
				// Retries with en_US through the setter. If en_US also has no catalog, the next
				// assignment repeats the current value, which the setter ignores, so the recursion
				// ends there.
				Locale = kDefaultLanguageLocale;
			}
		}
		
		// Remove-then-add keeps exactly one subscription however often catalogs reload. Removing
		// an absent handler is a no-op.
		Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.GetCustomKey -= GetCustomKeyCallback;
		Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.GetCustomKey += GetCustomKeyCallback;
	}

	private Legacy.Wellezo.Dravalin.ZLocalization.StringPackage CombineAll(List<ProtoLanguage> scopedLanguages)
	{
		Legacy.Wellezo.Dravalin.ZLocalization.StringPackage combinedPackage = null;
		foreach (ProtoLanguage sld in scopedLanguages)
		{
			// Each catalog is zlib-compressed UTF-8 text. Corrupt data throws here, and it is not
			// caught in this method.
			byte[] uncompressedByteArray = ZlibStream.UncompressBuffer(sld.data);
			string fullCatalog = System.Text.Encoding.UTF8.GetString(uncompressedByteArray, 0, uncompressedByteArray.Length);
			Legacy.Wellezo.Dravalin.ZLocalization.Serializer.IStringPackageSerializer serializer = Legacy.Wellezo.Dravalin.ZLocalization.Serializer.SerializerFactory.NewSerializer();
			Legacy.Wellezo.Dravalin.ZLocalization.StringPackage currentPack = serializer.Deserialize(fullCatalog);
			if (currentPack != null)
			{
				// Merging follows list order, so later catalogs override earlier keys: base first,
				// then Event001, Event002 and so on. Null packages are skipped, and if all are
				// null the result is null. The first non-null package is modified in place.
				combinedPackage = MergeStringPackages(combinedPackage, currentPack);
			}
		}

		return combinedPackage;
	}

	private Legacy.Wellezo.Dravalin.ZLocalization.StringPackage MergeStringPackages(Legacy.Wellezo.Dravalin.ZLocalization.StringPackage lhs, Legacy.Wellezo.Dravalin.ZLocalization.StringPackage rhs)
	{
		if (lhs == null)
		{
			return rhs;
		}	
		if (rhs == null)
		{
			return lhs;
		}
		
		foreach(var pair in rhs.bundles)
		{
			string bundleName = pair.Key;
			Legacy.Wellezo.Dravalin.ZLocalization.StringBundle bundle = pair.Value;

			// "Item@Event003" becomes "Item", so event bundles fold into the base bundle of that
			// name. Only rhs names are stripped.
			int indexOfColon = bundleName.IndexOf("@");
			// Strip off the target portion of the bundle name first
			if (indexOfColon != -1)
			{
				bundleName = bundleName.Substring(0, indexOfColon);
			}

			Legacy.Wellezo.Dravalin.ZLocalization.StringBundle lhsBundle;
			// lhs either doesn't have the bundle if it doesn't exist we can just use the bundle
			if (!lhs.bundles.TryGetValue(bundleName, out lhsBundle))
			{
				lhs.bundles[bundleName] = bundle;
			}
			else
			{
				// We are appending the bundle therefore copy over the strings from the rest of the languages
				foreach (var strPair in bundle.strings)
				{
					// On a shared key, the later catalog's value replaces the earlier one in all
					// four tables.
					lhsBundle.strings[strPair.Key] = strPair.Value;
				}
				foreach (var varPair in bundle.variations)
				{
					lhsBundle.variations[varPair.Key] = varPair.Value;
				}
				
				foreach (var attrPair in bundle.defaultAttributes)
				{
					lhsBundle.defaultAttributes[attrPair.Key] = attrPair.Value;
				}
				foreach (var casePair in bundle.cases)
				{
					lhsBundle.cases[casePair.Key] = casePair.Value;
				}
			}
		}
		return lhs;
	}

	/// <summary>
	/// Returns the key ZLoc should use. Only missing Item keys shaped like prefix_NN_name or
	/// prefix_NN_description are remapped, and the remapped key is not checked for existence.
	/// </summary>
	private string GetCustomKeyCallback(string pkg, string key)
	{
		// If key doesn't exist, fallback to package default
		if (Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.instance.Exists(pkg, key))
		{
			return key;
		}
		//Try the 1 version
		else if (pkg == "Item")
		{
			if (key.EndsWith("_name") || key.EndsWith("_description"))
			{
				//item_name is we're looking for item_name_2, but we couldn't find it, so lets look for item_name_1
				int end = (key.LastIndexOf('_') - 1);
				// Needs two digits just before the last '_', preceded by '_'. end >= 2 keeps
				// key[end - 2] in range. Only the last digit becomes '1': "sword_03_name" gives
				// "sword_01_name", "sword_13_name" gives "sword_11_name", and "sword_01_name" is
				// left unchanged.
				if (end >= 2
					&& System.Char.IsDigit(key[end])
					&& key[end] != '1'
					&& System.Char.IsDigit(key[end - 1])
					&& key[end - 2] == '_')
				{
					char[] chars = key.ToCharArray();
					chars[end] = '1';
					return new string(chars);
				}
			}
		}
		
		return key;
	}
	
/// <summary>A function to automate the process of adding a listener to localize text when the locale is changed</summary>
public LocaleChangedHandler AddLocalizeHandler( LocaleChangedHandler handler, bool localizeNow = true)
{
	// Runs the handler immediately only when ZLoc.instance exists. The handler is returned so the
	// caller can remove it later; adding it twice makes it run twice per change.
	if (localizeNow && Legacy.Wellezo.Dravalin.ZLocalization.ZLoc.instance != null)
	{
		handler();
	}
	LocaleChanged += handler;
	return handler;
}

/// <summary>A function to prepare the language for the selected locale</summary>
public bool SwitchLocale(string newLocale)
{
	// Accepts only locales from the static table and rejects the current one. True means the
	// setter ran, yet Locale can still end up en_US if no catalog was found.
	if(!string.IsNullOrEmpty(newLocale) && Locale != newLocale
		&& _languageLocaleTranslation != null
		&& _languageLocaleTranslation.ContainsKey(newLocale))
	{
		Locale = newLocale;
		return true;
	}
	return false; //Failure
}
}
