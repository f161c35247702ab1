using System;
using System.Globalization;
using System.Threading;
using CommonServiceLocator;
using SydeNo.Logging;
using WPFLocalizeExtension.Engine;
using WPFLocalizeExtension.Extensions;

namespace SydeNo.Localisation;

/// <summary>
/// Provider to get text in a certain language
/// </summary>
public static class LocalizationProvider
{
	internal const String ResourcesAssembly = "Resources";
	internal const String DefaultLanguageValue = "en";


	/// <summary>
	/// Get the translated value for a certain language where the <see cref="LocalizeDictionary.Instance"/> Culture is defined 
	/// </summary>
	/// <param name="key">Key (that should be in the <see cref="ResourcesAssembly"/></param>
	/// <returns>The translated value</returns>
	public static String Get(String key)
	{
		var returned = LocExtension.GetLocalizedValue<String>("Resources:Strings:" + key);

		// A missing key shows "Key: " plus the key instead of null, which makes gaps visible in
		// the UI.
		return returned != null ? returned.ToString() : "Key: " + key;
	}

	/// <summary>
	/// Changes the language of the localization dictionary
	/// </summary>
	/// <param name="language"></param>
	public static void ChangeLanguageTo(String language)
	{
		// We actually need to remember the old one
		var oldCultureInfo = CultureInfo.CurrentCulture;

		ServiceLocator.Current.GetInstance<ILoggerService>().Info("Changing language to " + language);
		try
		{
			// An empty or null language falls back to the installed UI culture. An unknown name
			// throws ArgumentException, which is handled below.
			var newCultureInfo = string.IsNullOrEmpty(language)
				? CultureInfo.InstalledUICulture
				: new CultureInfo(language, true);
			LocalizeDictionary.Instance.SetCurrentThreadCulture = true;
			LocalizeDictionary.Instance.Culture = newCultureInfo;

			Thread.CurrentThread.CurrentUICulture = newCultureInfo;
			Thread.CurrentThread.CurrentCulture = oldCultureInfo;
			ServiceLocator.Current.GetInstance<ILoggerService>().Info("Language changed to " + language);
		}
		catch (ArgumentException)
		{
			// The fallback is English. It applies the same culture steps as the success path.
			var newCultureInfo = new CultureInfo(DefaultLanguageValue);
			LocalizeDictionary.Instance.SetCurrentThreadCulture = true;
			LocalizeDictionary.Instance.Culture = newCultureInfo;

			Thread.CurrentThread.CurrentUICulture = newCultureInfo;
			Thread.CurrentThread.CurrentCulture = oldCultureInfo;
			ServiceLocator.Current.GetInstance<ILoggerService>()
				.Info("Cannot change language to " + language + ". Changed to default language en");
		}
	}

	/// <summary>
	/// Returns the current language
	/// </summary>
	/// <returns>Language code</returns>
	public static String GetCurrentLanguage()
	{
		// The parent name is preferred so a region culture reports its language, for example en-GB
		// gives en. The invariant culture's empty name falls back to en.
		var current = string.IsNullOrEmpty(LocalizeDictionary.Instance.Culture.Parent.Name)
			? LocalizeDictionary.Instance.Culture.Name
			: LocalizeDictionary.Instance.Culture.Parent.Name;

		if (string.IsNullOrEmpty(current))
		{
			ServiceLocator.Current.GetInstance<ILoggerService>().Info("Cannot find current language. Set to en");
			return DefaultLanguageValue;
		}

		ServiceLocator.Current.GetInstance<ILoggerService>().Info("Current language is " + current);
		return current;
	}
}
