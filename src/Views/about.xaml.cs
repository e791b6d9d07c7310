/*
 * Shows the program's version and offers three links, read from the user-scoped settings, each
 * opened only after the user confirms a localized dialog. All three handlers follow one flow: find
 * the hosting window, ask the question on it, and start the link on an affirmative answer.
 */
using MahApps.Metro.Controls.Dialogs;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using System.Diagnostics;
using System.Reflection;
using _3DPrintCost.Properties;
using System;
using System.Resources;
using System.Threading;

namespace _3DPrintCost.Views
{   
    public partial class about : Page
    {      
        /// <summary>
        /// Each handler looks this window up again at click time, since the page may not be inside
        /// a window yet when the constructor runs.
        /// </summary>
        MetroWindow win;
        /// <summary>
        /// The links are read from Settings on every access, so a changed user setting takes effect
        /// without rebuilding the page.
        /// </summary>
        private string link_paypal { get { return Settings.Default.uri_paypal; } }
        private string link_docs { get { return Settings.Default.uri_docs; } }
        private string link_support { get { return Settings.Default.uri_support; } }
        ResourceManager rm = new ResourceManager("_3DPrintCost.Language.language", Assembly.GetExecutingAssembly());
        public about()
        {
            InitializeComponent();
            // The label shows the running assembly's version in major.minor.build.revision form.
            lblVersion.Content = Assembly.GetExecutingAssembly().GetName().Version;
            this.win = TreeHelper.TryFindParent<MetroWindow>(this);
        }
        private async void btnDoante_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            win = TreeHelper.TryFindParent<MetroWindow>(this);
            
            if ((await DialogManager.ShowMessageAsync(win, rm.GetString("message_go_to_paypal_title", Thread.CurrentThread.CurrentCulture), rm.GetString("message_go_to_paypal_content", Thread.CurrentThread.CurrentCulture), MessageDialogStyle.AffirmativeAndNegative)) == MessageDialogResult.Affirmative)
            {
                // Passing a web address to Process.Start hands it to the shell, which opens it in
                // the default browser.
                Process.Start(link_paypal);
            }
        }

        private async void btnSupport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            win = TreeHelper.TryFindParent<MetroWindow>(this);
            // The content text carries a [url] placeholder that is replaced with the link, so the
            // user sees which address will open; the docs button does the same.
            if ((await DialogManager.ShowMessageAsync(win, rm.GetString("message_open_url_title", Thread.CurrentThread.CurrentCulture), rm.GetString("message_open_url_content", Thread.CurrentThread.CurrentCulture).Replace("[url]",link_support), MessageDialogStyle.AffirmativeAndNegative)) == MessageDialogResult.Affirmative)
            {
                Process.Start(link_support);
            }
        }

        private async void btnDocs_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            win = TreeHelper.TryFindParent<MetroWindow>(this);
            if ((await DialogManager.ShowMessageAsync(win, rm.GetString("message_open_url_title", Thread.CurrentThread.CurrentCulture), rm.GetString("message_open_url_content", Thread.CurrentThread.CurrentCulture).Replace("[url]", link_docs), MessageDialogStyle.AffirmativeAndNegative)) == MessageDialogResult.Affirmative)
            {
                Process.Start(link_docs);
            }
        }
    }
}
