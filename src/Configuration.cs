/*
 * Holds the tool's user-editable options and shows them in an Xceed property grid, where the
 * attributes choose each property's category, label, default and editor. The constructor loads
 * values from user settings over the field defaults. ConfigurationFile.Save writes them back, and
 * App applies the theme and language at startup. The theme properties use the accent and app-theme
 * combo-box editors, and the language uses a fixed list of two cultures.
 */
using MahApps.Metro;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace _3DPrintCost
{
	/// <summary>
	/// Type to hold settings that are currently only available in the options menu.
	/// </summary>
	[CategoryOrder("General", 0), CategoryOrder("Theme", 1)]
	public class Configuration
	{
		private static Configuration SignleTonInstance;

		/// <summary>
		/// These initialisers are the fallback values; the constructor overwrites them from user
		/// settings.
		/// </summary>
		private string _DEFAULT_CURRENCY = "€";
		private string _GENERAL_UNIT = "g";
		private Color _COLOR_MENU = (Color)ColorConverter.ConvertFromString("#FF395866");
		private Color _COLOR_WINDOW = (Color)ColorConverter.ConvertFromString("#FF395866");
		private Accent _THEME_NAME = ThemeManager.Accents.First(accent => accent.Name == "Blue");
		private AppTheme _THEME_APP_STYLE = ThemeManager.AppThemes.First(theme => theme.Name == "BaseLight");
		private CultureInfo _LANGUAGE = new CultureInfo("en-US");
		private string[] supportedLanguages = new string[] { "de-DE", "en-US" };

		public Configuration()
		{
			try
			{

				// Settings are read in this order, and any exception skips the rest. A failure
				// therefore keeps what was already read and the initialiser defaults for the
				// remainder. For example, an unknown startupLanguage makes new CultureInfo throw,
				// so the language stays en-US while theme, currency and unit keep their loaded
				// values.
				this._THEME_APP_STYLE = ThemeManager.GetAppTheme(Properties.Settings.Default.themeStyle);
				this._THEME_NAME = ThemeManager.GetAccent(Properties.Settings.Default.themeAccent);
				this._DEFAULT_CURRENCY = Properties.Settings.Default.generalDefaultCurrency;
				this._GENERAL_UNIT = Properties.Settings.Default.generalDefaultUnit;
				this._LANGUAGE = new CultureInfo(Properties.Settings.Default.startupLanguage);
			}
			catch (Exception)
			{

			}
		}
		
		#region GENERAL
		/// <summary>
		/// The grid offers only the cultures from CulturInfoItemsSource for this property.
		/// </summary>
		[Category("General")]
		[DisplayName("Startup language")]
		[Description("The default language for the tool.")]
		[DefaultValue("en-US")]
		[ItemsSource(typeof(CulturInfoItemsSource))] public CultureInfo GENERAL_LANGUAGE
		{
			get { return this._LANGUAGE; }
			set { this._LANGUAGE = value; }
		}

		[Category("General")]
		[DisplayName("Default currency")]
		[Description("The default currency for the calculation")]
		[DefaultValue("€")]
		public string GENERAL_CURRENCY
		{
			get { return this._DEFAULT_CURRENCY; }
			set { this._DEFAULT_CURRENCY = value; }
		}

		[Category("General")]
		[DisplayName("Default amount unit")]
		[Description("The default unit for the material amount.")]
		[DefaultValue("g")]
		public string GENERAL_UNIT
		{
			get { return _GENERAL_UNIT; }
			set { this._GENERAL_UNIT = value; }
		}
		#endregion GENERAL

		#region THEME
		/// <summary>
		/// Picking a value in the grid applies the accent at once through AccentSelectorBoxEditor,
		/// before any save.
		/// </summary>
		[Category("Theme")]
		[DisplayName("Theme")]
		[Description("Default theme")]
		[DefaultValue("Blue")]
		[System.ComponentModel.Editor(typeof(AccentSelectorBoxEditor), typeof(MahApps.Metro.Accent))]
		public Accent THEME_NAME
		{
			get { return this._THEME_NAME; }
			set { this._THEME_NAME = value; }
		}

		/// <summary>
		/// Picking a value here is likewise applied at once, through AppThemeSelectorBoxEditor.
		/// </summary>
		[Category("Theme")]
		[DisplayName("Theme style (beta)")]
		[Description("The theme style for the tool.")]
		[DefaultValue("BaseLight")]
		[System.ComponentModel.Editor(typeof(AppThemeSelectorBoxEditor), typeof(MahApps.Metro.AppTheme))]
		public AppTheme THEME_APP_SYLE
		{
			get { return this._THEME_APP_STYLE; }
			set { this._THEME_APP_STYLE = value; }
		}
		#endregion THEME

		#region SINGLETON_IMPLEMENTATION
		public static Configuration Instance
		{
			get
			{
				if (SignleTonInstance == null)
					return SignleTonInstance = new Configuration();
				else
					return SignleTonInstance;
			}
		}

		#endregion SINGLETON_IMPLEMENTATION

		/// <summary>
		/// Sets both the formatting culture and the UI culture, and only for the calling thread;
		/// other threads keep theirs.
		/// </summary>
		public void SetLocale(CultureInfo ci)
		{
			Thread.CurrentThread.CurrentCulture = ci;
			Thread.CurrentThread.CurrentUICulture = ci;
		}

		public class CulturInfoItemsSource : IItemsSource
		{
			/// <summary>
			/// Builds a new collection on each call, holding the only two language choices the grid
			/// offers.
			/// </summary>
			public ItemCollection GetValues()
			{
				var ic = new ItemCollection();
				ic.Add(new CultureInfo("de-DE"));
				ic.Add(new CultureInfo("en-US"));
				return ic;
			}
		}
	}	
}
