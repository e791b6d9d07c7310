/*
 * Shows and edits the application's settings in one window: two grids edit the material and
 * profile tables the caller passes in, and a property grid edits the passed Configuration object
 * in place. The constructor binds all three and must run first, since the handlers work on the
 * same tables and configuration it stores. Saving asks for confirmation, writes the configuration
 * through ConfigurationFile and closes with a true dialog result only if that write succeeds.
 * Resetting restores defaults, empties both tables and saves at once without closing.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using MahApps.Metro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Xceed.Wpf.Toolkit.Primitives;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace _3DPrintCost.Forms
{
    public partial class frmSettings : MetroWindow
    {
        /// <summary>
        /// These hold the caller's own DataTable objects, so rows edited, added or cleared through
        /// the grids change the caller's data directly.
        /// </summary>
        DataTable materials, profiles;
        /// <summary>
        /// Registering Colors as a dependency property lets bindings in the window update when the
        /// list is assigned in the constructor.
        /// </summary>
        public static readonly DependencyProperty ColorsProperty = DependencyProperty.Register("Colors", typeof(List<KeyValuePair<string, Color>>),  typeof(frmSettings), new PropertyMetadata(null));
        public List<KeyValuePair<string, Color>> Colors
        {
            get { return (List<KeyValuePair<string, Color>>)GetValue(ColorsProperty); }
            set { SetValue(ColorsProperty, value); }
        }
        Configuration MyConfiguration;
        /// <summary>
        /// Strings are looked up by the culture passed to each GetString call; the handlers pass
        /// the thread's current culture, which the constructor sets from the configuration.
        /// </summary>
        ResourceManager rm = new ResourceManager("_3DPrintCost.Language.language", Assembly.GetExecutingAssembly());
        public frmSettings(ref System.Data.DataTable mat, ref System.Data.DataTable prof, Configuration config)
        {
            InitializeComponent();            
            materials = mat;
            profiles = prof;
            MyConfiguration = config;
            // Change Textlocale
            Thread.CurrentThread.CurrentCulture = MyConfiguration.GENERAL_LANGUAGE;
            Thread.CurrentThread.CurrentUICulture = MyConfiguration.GENERAL_LANGUAGE;

            dgvMaterials.ItemsSource = materials.DefaultView;
            dgvProfiles.ItemsSource = profiles.DefaultView;
            pgSettings.SelectedObject = MyConfiguration;
            // The window is its own DataContext so bindings can reach the Colors property.
            this.DataContext = this;
            // Reflection over the static Color properties of the Colors class turns each named
            // color, such as Red, into a pair of its name and its Color value.
            Colors = typeof(Colors).GetProperties().Where(prop => typeof(Color).IsAssignableFrom(prop.PropertyType)).Select(prop => new KeyValuePair<string, Color>(prop.Name, (Color)prop.GetValue(null))).ToList();
            // DetectAppStyle yields the application's theme as Item1 and its accent as Item2;
            // applying both to this window makes it match the application's current style.
            var theme = MahApps.Metro.ThemeManager.DetectAppStyle(Application.Current);
            ThemeManager.ChangeAppStyle(this, theme.Item2, theme.Item1);
        }

        private void dgvMaterials_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            DataGrid dg = (DataGrid)sender;
            if (Key.Delete == e.Key)
            {
                List<DataRowView> selectForDelete = new List<DataRowView>();
                foreach( DataRowView t in dg.SelectedItems)
                {
                    selectForDelete.Add(t);
                }
            }
        }
        private void dgvProfiles_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }
        private async void btnSaveSettings_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is awaited, so nothing is written until the user answers; a negative
            // answer leaves the window open.
            if ((await DialogManager.ShowMessageAsync(this, rm.GetString("message_save_settigns_title", Thread.CurrentThread.CurrentCulture), rm.GetString("message_save_settigns_content", Thread.CurrentThread.CurrentCulture), MessageDialogStyle.AffirmativeAndNegative)) == MessageDialogResult.Affirmative)
            {
                // Save Config
                if (ConfigurationFile.Save(pgSettings.SelectedObject as Configuration))
                {
                    // The window closes only when the save reports success, so a failed write
                    // keeps it open; setting DialogResult requires the window to have been opened
                    // with ShowDialog.
                    DialogResult = true;
                    Close();
                }
            }            
        }
        private async void btnReset_Click(object sender, RoutedEventArgs e)
        {
            if ((await DialogManager.ShowMessageAsync(this, rm.GetString("message_reset_settigns_title", Thread.CurrentThread.CurrentCulture), rm.GetString("message_reset_settigns_content", Thread.CurrentThread.CurrentCulture), MessageDialogStyle.AffirmativeAndNegative)) == MessageDialogResult.Affirmative)
            {
                // This resets the user-scoped application settings, such as the theme accent and
                // style, to their declared defaults.
                _3DPrintCost.Properties.Settings.Default.Reset();
                // Load the defaults into the shown configuration and clear the tables, so the grid and the save show them
                Configuration defaults = new Configuration();
                // Each writable public property is copied from a fresh Configuration into the
                // existing object instead of replacing it, so the caller, which holds the same
                // instance, sees the defaults too; read-only properties keep their old values.
                foreach (PropertyInfo property in typeof(Configuration).GetProperties().Where(prop => prop.CanWrite))
                    property.SetValue(MyConfiguration, property.GetValue(defaults));
                // Clearing the selection before assigning the same object again makes the property
                // grid reread every value.
                pgSettings.SelectedObject = null;
                pgSettings.SelectedObject = MyConfiguration;
                materials.Clear();
                profiles.Clear();
                // The result of this save is not checked, and the window stays open after a reset.
                ConfigurationFile.Save(pgSettings.SelectedObject as Configuration);                
            }
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            MyConfiguration.SetLocale(MyConfiguration.GENERAL_LANGUAGE);
        }
    }
    
}
