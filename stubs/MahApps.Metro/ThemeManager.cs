/*
 * Stand-in for the ThemeManager of MahApps.Metro 1.x, which the NuGet registry here does not serve.
 * Written from the calls in src/: named accents and app themes, each a small resource dictionary
 * that ChangeAppStyle merges into an application's or a window's resources in place of the pair
 * merged there before. MetroWindow and Flyout read these resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace MahApps.Metro
{
	public class Accent
	{
		internal Accent(string name, string color)
		{
			Name = name;
			Resources = new ResourceDictionary();
			Resources["AccentColorBrush"] = ThemeManager.Brush(color);
		}

		public string Name { get; }
		public ResourceDictionary Resources { get; }
	}

	public class AppTheme
	{
		internal AppTheme(string name, string background, string foreground)
		{
			Name = name;
			Resources = new ResourceDictionary();
			Resources["WindowBackgroundBrush"] = ThemeManager.Brush(background);
			Resources["WindowForegroundBrush"] = ThemeManager.Brush(foreground);
		}

		public string Name { get; }
		public ResourceDictionary Resources { get; }
	}

	public static class ThemeManager
	{
		public static IEnumerable<Accent> Accents { get; } = new List<Accent>
		{
			new Accent("Red", "#FFE51400"),
			new Accent("Green", "#FF60A917"),
			new Accent("Blue", "#FF119EDA"),
			new Accent("Purple", "#FF6459DF"),
			new Accent("Orange", "#FFFA6800"),
			new Accent("Teal", "#FF00ABA9"),
		};

		public static IEnumerable<AppTheme> AppThemes { get; } = new List<AppTheme>
		{
			new AppTheme("BaseLight", "#FFFFFFFF", "#FF000000"),
			new AppTheme("BaseDark", "#FF252525", "#FFFFFFFF"),
		};

		public static Accent GetAccent(string name)
		{
			return Accents.FirstOrDefault(accent => accent.Name == name);
		}

		public static AppTheme GetAppTheme(string name)
		{
			return AppThemes.FirstOrDefault(theme => theme.Name == name);
		}

		public static void ChangeAppStyle(Application app, Accent newAccent, AppTheme newTheme)
		{
			ChangeAppStyle(app.Resources, newAccent, newTheme);
		}

		public static void ChangeAppStyle(Window window, Accent newAccent, AppTheme newTheme)
		{
			ChangeAppStyle(window.Resources, newAccent, newTheme);
		}

		/// <summary>
		/// The theme and the accent whose resources are merged into the application's, or null
		/// when either is missing.
		/// </summary>
		public static Tuple<AppTheme, Accent> DetectAppStyle(Application app)
		{
			var merged = app.Resources.MergedDictionaries;
			var theme = AppThemes.FirstOrDefault(candidate => merged.Contains(candidate.Resources));
			var accent = Accents.FirstOrDefault(candidate => merged.Contains(candidate.Resources));
			return theme == null || accent == null ? null : Tuple.Create(theme, accent);
		}

		private static void ChangeAppStyle(ResourceDictionary resources, Accent newAccent, AppTheme newTheme)
		{
			var merged = resources.MergedDictionaries;
			var styles = Accents.Select(accent => accent.Resources).Concat(AppThemes.Select(theme => theme.Resources));
			foreach (var old in merged.Where(styles.Contains).ToList())
				merged.Remove(old);
			merged.Add(newTheme.Resources);
			merged.Add(newAccent.Resources);
		}

		internal static Brush Brush(string color)
		{
			var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
			brush.Freeze();
			return brush;
		}
	}
}
