/*
 * Reads and writes Configuration through the application's user settings. Each value is stored by
 * name or language tag. A helper trims trailing path separators.
 */
using System;

namespace _3DPrintCost
{
	/*
	 * This class is for loading and saving the configuration of the program defined in Configuration.cs
	 */
	public static class ConfigurationFile
	{
		public static Configuration Load(string path)
		{
			try
			{
				return new Configuration();

			}
			catch (Exception)
			{
				return null;
			}

		}

		public static bool Save(Configuration configuration)
		{
			try
			{
				//Write UI configuration
				Properties.Settings.Default.themeAccent = configuration.THEME_NAME.Name;
				Properties.Settings.Default.themeStyle = configuration.THEME_APP_SYLE.Name;
				Properties.Settings.Default.generalDefaultCurrency = configuration.GENERAL_CURRENCY;
				Properties.Settings.Default.generalDefaultUnit = configuration.GENERAL_UNIT;
				// Accent and theme are stored by Name, which the Configuration constructor passes
				// back to the ThemeManager lookups. The language is stored as its IETF tag, such
				// as de-DE.
				Properties.Settings.Default.startupLanguage = configuration.GENERAL_LANGUAGE.IetfLanguageTag;
				// Write values and save them to the user config
				Properties.Settings.Default.Save();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		//this method removes a lastly backslash and checks this process recursive
		public static string deleteLastSlash(string path)
		{
			// Strips one separator per call and recurses, so "C:/out\/" becomes "C:/out". Null or
			// empty input is returned unchanged.
			if (!String.IsNullOrEmpty(path))
			{
				string last = path.Substring(path.Length - 1, 1);
				if ((last == "\\") || (last == "/"))
				{
					path = deleteLastSlash((path.Substring(0, path.Length - 1)));
				}
			}
			return path;
		}
	}
}
