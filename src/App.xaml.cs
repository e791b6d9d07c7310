/*
 * Detects the current MahApps style, then applies the saved accent and app theme only when both
 * are set. It also sets the UI culture to the saved language before base startup opens MainWindow.
 */
using MahApps.Metro;
using System.Configuration;
using System.Threading;
using System.Windows;

namespace _3DPrintCost
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		private App()
		{
		}

		protected override void OnStartup(StartupEventArgs e)
		{
			ThemeManager.DetectAppStyle(Application.Current);
			Configuration config = Configuration.Instance;
			if (config.THEME_NAME != null && config.THEME_APP_SYLE != null)
			{
				ThemeManager.ChangeAppStyle(Current, config.THEME_NAME, config.THEME_APP_SYLE);
			}
			Thread.CurrentThread.CurrentUICulture = config.GENERAL_LANGUAGE;
			base.OnStartup(e);
		}
	}
}
