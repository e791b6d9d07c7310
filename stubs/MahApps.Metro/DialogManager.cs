/*
 * Stand-in for the message dialogs of MahApps.Metro 1.x, which the NuGet registry here does not
 * serve. Written from the calls in src/: the question is asked with a WPF MessageBox owned by the
 * window, and its answer comes back as a finished task.
 */
using System.Threading.Tasks;
using System.Windows;

namespace MahApps.Metro.Controls.Dialogs
{
	public enum MessageDialogStyle
	{
		Affirmative,
		AffirmativeAndNegative
	}

	public enum MessageDialogResult
	{
		Negative,
		Affirmative
	}

	public static class DialogManager
	{
		public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message, MessageDialogStyle style = MessageDialogStyle.Affirmative)
		{
			var buttons = style == MessageDialogStyle.AffirmativeAndNegative ? MessageBoxButton.YesNo : MessageBoxButton.OK;
			var answer = window != null ? MessageBox.Show(window, message, title, buttons) : MessageBox.Show(message, title, buttons);
			var result = answer == MessageBoxResult.No ? MessageDialogResult.Negative : MessageDialogResult.Affirmative;
			return Task.FromResult(result);
		}
	}
}
