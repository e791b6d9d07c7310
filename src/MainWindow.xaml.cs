/*
 * Drives the main window of a cost calculator for prints. On load it builds an in-memory units
 * table and restores the material, profile and work-template tables from XML strings kept in
 * application settings. When nothing is stored it creates empty tables with their columns instead,
 * and then binds every table to a combo box or grid. The calculate handler converts the material
 * price between units through the units table's multiplicators, adds energy, copies, extra work
 * and profit, and shows a total with a localized breakdown. The add and save handlers insert a row
 * keyed by name, or overwrite it after confirmation, then serialize the whole table back to
 * settings and save. Selection handlers copy the chosen row's values back into the inputs.
 */
using System;
using System.Windows;
using Xceed.Wpf;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using MahApps.Metro.Controls.Dialogs;
using _3DPrintCost.Forms;
using System.Threading;
using System.Resources;
using System.Reflection;

namespace _3DPrintCost
{
    /// <summary>
    /// Interaction Logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {

        /// <summary>
        /// Assigned from Configuration.Instance in the constructor, after InitializeComponent. It
        /// supplies the language and the default currency and unit, is updated and saved when the
        /// currency changes, and is passed to the settings window.
        /// </summary>
        public Configuration MyConfiguration;

        #region attributes

        #region language
        /// <summary>
        /// Looks up every user-facing message and calculation text by key. Callers pass the current
        /// thread culture, which the constructor sets from the configured language, so the chosen
        /// resource set follows that setting.
        /// </summary>
        ResourceManager rm = new ResourceManager("_3DPrintCost.Language.language", Assembly.GetExecutingAssembly());
        #endregion language

        #region docus
        /// <summary>
        /// Setting the value only changes the in-memory settings, so each writer follows it with
        /// Properties.Settings.Default.Save() to persist. An empty string means no table has been
        /// stored yet, which MetroWindow_Loaded and miManage_Click test for.
        /// </summary>
        private string tableProfilesAsXml
        {
            get { return Properties.Settings.Default.tableProfiles; }
            set { Properties.Settings.Default.tableProfiles = value; }
        }

        private string tableMaterialAsXml
        {
            get { return Properties.Settings.Default.tableMaterial; }
            set { Properties.Settings.Default.tableMaterial = value; }
        }

        private string tableWorkTemplateAsXml
        {
            get { return Properties.Settings.Default.tableWorkTemplates; }
            set { Properties.Settings.Default.tableWorkTemplates = value; }
        }
        #endregion docus

        #region Link
        /// <summary>
        /// These addresses come from settings and are passed to Process.Start only after the user
        /// confirms a dialog.
        /// </summary>
        private string link_paypal { get { return Properties.Settings.Default.uri_paypal; } }
        private string link_docs { get { return Properties.Settings.Default.uri_docs; } }
        private string link_support { get { return Properties.Settings.Default.uri_support; } }
        #endregion

        #region properites
        /// <summary>
        /// These tables are public and shared. Materials and profiles are handed by ref to the
        /// settings window, and the load and manage handlers may replace the instances, so a combo
        /// box must be rebound to the new DefaultView after any reassignment.
        /// </summary>
        public DataTable profiles = new DataTable("PROFILES");
        public DataTable materials = new DataTable("MATERIALS");
        /// <summary>
        /// Built fresh on every load from addUnits and never persisted.
        /// </summary>
        public DataTable units = new DataTable("UNITS");
        /// <summary>
        /// Lives only in memory for the current session; nothing writes it to settings.
        /// </summary>
        public DataTable additionalWork = new DataTable("ADDITIONAL WORK");
        public DataTable WorkTemplates = new DataTable("WORK TEMPALTES");
        #endregion properites
        #endregion attributes

        public MainWindow()
        {
            
            // InitializeComponent runs before MyConfiguration is assigned, so a selection handler
            // raised while the XAML is applied sees a null configuration, which
            // cbCurrencies_SelectionChanged checks for.
            InitializeComponent();

            MyConfiguration = Configuration.Instance;
            // Both cultures follow the configured language. CurrentCulture shapes how numbers
            // print in the price details, and the resource lookups pass it explicitly, so text and
            // formatting stay in step.
            Thread.CurrentThread.CurrentCulture = MyConfiguration.GENERAL_LANGUAGE;
            Thread.CurrentThread.CurrentUICulture = MyConfiguration.GENERAL_LANGUAGE;
        }

        /// <summary>
        /// Order matters here: units must exist before a material's unit can be matched. Each table
        /// is bound to its control only after its final assignment, because the XML branches
        /// replace the field with a new instance.
        /// </summary>
        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            /// Add UNITS
            // Create fields
            DataColumn[] arrayUnit = { new DataColumn("UNIT", typeof(string)),
                                        new DataColumn("MULTIPLICATOR", typeof(double)) };
            // UNIT is the key so that Rows.Find can turn a unit name into its multiplicator during
            // calculation and material selection.
            units.Columns.AddRange(arrayUnit);
            units.PrimaryKey = new DataColumn[1] { arrayUnit[0] };

            // Fill row
            addUnits(units);
            // Both unit combo boxes share one view, so they list the same rows in the order
            // addUnits inserts them.
            cbUnitMaterial.ItemsSource = units.DefaultView;
            cbUnitMaterialUsed.ItemsSource = units.DefaultView;

            /// Add MATERIAL
            if (tableMaterialAsXml.Length == 0)
            {
                // Create fields
                DataColumn[] arrayMaterials = { new DataColumn("MATERIAL", typeof(string)),
                                        new DataColumn("PRICE", typeof(double)),
                                        new DataColumn("ME", typeof(int)),
                                        new DataColumn("UNIT", typeof(string))};
                materials.Columns.AddRange(arrayMaterials);
                // Keyed on MATERIAL so that btnAddToMaterialList_Click can find an existing entry
                // by name and ask before overwriting it.
                materials.PrimaryKey = arrayMaterials.Where(col => col.ColumnName == "MATERIAL").ToArray();
               
            }
            else
            {
                // Kompability issue to previoues versions
                materials = XmlStringToDataTable(tableMaterialAsXml);
                // A table stored before the UNIT column existed is upgraded in place and written
                // back at once. Its old rows hold DBNull in UNIT, which
                // cbMaterials_SelectionChanged turns into an empty string that matches no unit.
                if (!materials.Columns.Contains("UNIT"))
                {
                    // Create fields
                    DataColumn[] arrayMaterials = { 
                                        new DataColumn("UNIT", typeof(string))};
                    materials.Columns.AddRange(arrayMaterials);

                    // Serializing with the added column keeps the stored schema in step, so the
                    // upgrade happens only once.
                    tableMaterialAsXml = DataTableToXmlString(materials);
                    Properties.Settings.Default.Save();
                }
            }
            cbMaterials.ItemsSource = materials.DefaultView;

            /// Add PROFILES
            if (tableProfilesAsXml.Length == 0)
            {
                // Create fields
                DataColumn[] arrayProfiles = { new DataColumn("PROFILE", typeof(string)),
                                        new DataColumn("PRINTER_POWER", typeof(double)),
                                        new DataColumn("PROFIT", typeof(double)),
                                        new DataColumn("ENGERY_PRICE", typeof(double)),
                                        new DataColumn("COPIES", typeof(int)),
                                        new DataColumn("CURRENCY", typeof(String))};
                profiles.Columns.AddRange(arrayProfiles);
                profiles.PrimaryKey = arrayProfiles.Where(col => col.ColumnName == "PROFILE").ToArray();

            }
            else
            {
                // A loaded table takes its columns, and through the schema written by
                // DataTableToXmlString its primary key, from the stored XML. That is why Rows.Find
                // keeps working without the key being set again here.
                profiles = XmlStringToDataTable(tableProfilesAsXml);
                // Same upgrade as for materials: older profile tables gain an empty CURRENCY
                // column, so their rows load an empty currency in cbProfiles_SelectionChanged.
                if (!profiles.Columns.Contains("CURRENCY"))
                {
                    // Create fields
                    DataColumn[] arrayMaterials = { 
                                        new DataColumn("CURRENCY", typeof(string))};
                    profiles.Columns.AddRange(arrayMaterials);


                    tableProfilesAsXml = DataTableToXmlString(profiles);
                    Properties.Settings.Default.Save();
                }
            }
            cbProfiles.ItemsSource = profiles.DefaultView;


            /// Add WORKTEMPLATES
            if (tableWorkTemplateAsXml.Length == 0)
            {
                // Create fields
                DataColumn[] ArrayWorkTemplates = { new DataColumn("NAME", typeof(string)),
                                        new DataColumn("PRICE PER HOUR", typeof(double))};
                WorkTemplates.Columns.AddRange(ArrayWorkTemplates);
                WorkTemplates.PrimaryKey = ArrayWorkTemplates.Where(col => col.ColumnName == "NAME").ToArray();
            }
            else
            {
                // Work templates have no column upgrade, so a stored table is used exactly as
                // read.
                WorkTemplates = XmlStringToDataTable(tableWorkTemplateAsXml);
            }
            cbWorkTemplates.ItemsSource = WorkTemplates.DefaultView;


            /// Additional work
            // Create fields
            DataColumn[] arrayAdditionalWork = { new DataColumn("NAME", typeof(string)),
                                        new DataColumn("DURATION", typeof(double)),
 
                                        new DataColumn("PRICE PER HOUR", typeof(double))};
            // additionalWork starts empty on every load. NAME is its key, so the same work can be
            // listed only once, which btnAddToAdditonalWorks_Click relies on by catching
            // ConstraintException.
            additionalWork.Columns.AddRange(arrayAdditionalWork);
            additionalWork.PrimaryKey = arrayAdditionalWork.Where(col => col.ColumnName == "NAME").ToArray();
            dgAdditionalWork.ItemsSource = additionalWork.DefaultView;

            // Load Currency
            cbCurrencies.SelectedValue = MyConfiguration.GENERAL_CURRENCY;

            // Load Unit
            cbUnitMaterial.SelectedValue = MyConfiguration.GENERAL_UNIT;
            // The purchase unit and the used unit both start at the configured default, which
            // gives a conversion ratio of 1 until one of them is changed.
            cbUnitMaterialUsed.SelectedValue = MyConfiguration.GENERAL_UNIT;
        }

        #region Helper functions
        /// <summary>
        /// Multiplicators are relative within a family: mg 0.001, g 1 and kg 1000 for mass, ml
        /// 0.001 and l 1 for volume. Only the ratio of two of them is used in btnCalculate_Click;
        /// kg against g gives 1000 / 1 = 1000. The five names differ, so adding them never breaks
        /// the UNIT key.
        /// </summary>
        private void addUnits(DataTable dt)
        {
            DataRow row = dt.NewRow();
            row["UNIT"] = "mg";
            row["MULTIPLICATOR"] = 0.001;
            dt.Rows.Add(row);

            DataRow row1 = dt.NewRow();
            row1["UNIT"] = "g";
            row1["MULTIPLICATOR"] = 1;
            dt.Rows.Add(row1);

            DataRow row2 = dt.NewRow();
            row2["UNIT"] = "kg";
            row2["MULTIPLICATOR"] = 1000;
            dt.Rows.Add(row2);

            DataRow row3 = dt.NewRow();
            row3["UNIT"] = "ml";
            row3["MULTIPLICATOR"] = 0.001;
            dt.Rows.Add(row3);

            DataRow row4 = dt.NewRow();
            row4["UNIT"] = "l";
            row4["MULTIPLICATOR"] = 1;
            dt.Rows.Add(row4);
        }
        #endregion Helper functions

        #region Events
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            Slider slider = sender as Slider;
            // Shows the slider value unformatted, followed by a percent sign. The same value is
            // read as sProfit.Value when calculating and when saving a profile.
            lblProfit.Content = slider.Value.ToString() + " %";
        }
 
        /// <summary>
        /// Validates the inputs, then computes energy and material cost per copy, multiplies by the
        /// copy count, adds additional work once and applies the profit percentage to the whole. An
        /// empty field fails the check, because a lifted comparison with null is false.
        /// </summary>
        private async void btnCalculate_Click(object sender, RoutedEventArgs e)
        {
            // Holds the used-unit text that is appended to the material amount in the details.
            String strME = "";
          

            // Check input
            if(dupPrintDuration.Value > 0 
                && dupPowerPrinter.Value > 0
                && iupME.Value > 0
                && dupAmountOfMaterial.Value > 0
                && dupPriceMaterialPerME.Value >= 0
                && dupEnergyPriceInCt.Value >= 0
                && iupCopies.Value > 0)
            {
                // Conversation stats
                strME = cbUnitMaterialUsed.Text;
                double multiplicatormME = 0;
                double multiplicatorMaterial = 0;

                // Get its base values
                DataRow rowME = units.Rows.Find(cbUnitMaterialUsed.Text);
                // Each unit name is looked up by key in units, and the two multiplicators are read
                // to build a conversion ratio.
                DataRow rowMaterial = units.Rows.Find(cbUnitMaterial.Text);
                multiplicatormME = (double)rowME["MULTIPLICATOR"];
                multiplicatorMaterial = (double)rowMaterial["MULTIPLICATOR"];

                // Prepare the data
                double printDuration = (double)dupPrintDuration.Value; //h
                // Example: 5 hours at a printer power of 200 gives 1000, and an energy price field
                // of 30 then yields 1000 * 30 / 100 = 300 before copies.
                double energyConsumption = printDuration * (double)dupPowerPrinter.Value; // Wh
                double costs_energy = energyConsumption * (double)dupEnergyPriceInCt.Value / 100; // €

                double pricePerME = (double)dupPriceMaterialPerME.Value; //€
                // Turns a price per purchase quantity into a price per used unit. A price of 20
                // for ME 1 in kg (multiplicator 1000), used in g (multiplicator 1), gives 20 / 1 *
                // (1 / 1000) = 0.02, so 250 g costs 5. The ME check above keeps the divisor above
                // zero.
                double pricePerg = pricePerME / iupME.Value.Value * (multiplicatormME/multiplicatorMaterial);// €
                double costs_material = pricePerg * (double)dupAmountOfMaterial.Value; // €

                // Calculate costs
                double costsSum = costs_material + costs_energy;

                // Copies
                costsSum = costsSum * iupCopies.Value.Value;

                // Additional Work
                double additional_work_costs = 0;
                double additional_work_duration = 0;
                // Additional work is summed once, not per copy. For example, 2 hours at 15 plus
                // 0.5 hours at 20 gives costs of 30 + 10 = 40 and a duration of 2.5.
                foreach (DataRowView rowView in dgAdditionalWork.Items)
                {
                    additional_work_costs = additional_work_costs + (double)rowView["PRICE PER HOUR"] * (double)rowView["DURATION"];
                    additional_work_duration = additional_work_duration + (double)rowView["DURATION"];
                }
                // With 3 copies at 5.30 each and 40 of extra work, costsSum becomes 15.90 + 40 =
                // 55.90.
                costsSum = costsSum + additional_work_costs;
               
                // Create price details
                StringBuilder detail = new StringBuilder();
                // Energy and material are kept per copy, so the details multiply them by the copy
                // count again. The tokens [value] and [print_duration] are replaced with plain
                // ToString output in the current culture, unrounded.
                detail.AppendLine(rm.GetString("calculation_energy_costs", Thread.CurrentThread.CurrentCulture).Replace("[value]", (costs_energy * iupCopies.Value).ToString() + cbCurrencies.Text).Replace("[print_duration]", (printDuration * iupCopies.Value).ToString()));
                detail.AppendLine(rm.GetString("calculation_material_costs", Thread.CurrentThread.CurrentCulture).Replace("[value]", (costs_material * iupCopies.Value).ToString() + cbCurrencies.Text).Replace("[material]", (dupAmountOfMaterial.Value.Value * iupCopies.Value.Value).ToString() + strME));
               
                // The additional-work line appears only when that work has a cost above zero.
                if(additional_work_costs > 0)
                    detail.AppendLine(rm.GetString("calculation_additional_work_costs", Thread.CurrentThread.CurrentCulture).Replace("[value]", additional_work_costs + cbCurrencies.Text).Replace("[duration]", additional_work_duration.ToString()));
                // Earnings use costsSum before the profit is added below, so 55.90 at 20 % shows
                // 11.18 here and the final price becomes 67.08. Swapping these two steps would
                // base the earnings on the marked-up total.
                detail.AppendLine(rm.GetString("calculation_earnings", Thread.CurrentThread.CurrentCulture).Replace("[value]", (costsSum * sProfit.Value / 100).ToString() + cbCurrencies.Text));
               
                lblPriceDetails.Content = detail.ToString();


                // Add price to costSum
                costsSum = costsSum + costsSum * sProfit.Value / 100;

                // "0.##" prints at most two decimals and drops trailing zeros, so 67.08 shows as
                // 67.08 and 12.50 as 12.5.
                lblPrice.Content = costsSum.ToString("0.##") + " " + cbCurrencies.Text;


            }
            else
            {
                // One generic message covers every failed check, including empty fields, without
                // saying which field failed.
                await this.ShowMessageAsync(rm.GetString("message_wrong_input_title", Thread.CurrentThread.CurrentCulture), rm.GetString("message_wrong_input_content", Thread.CurrentThread.CurrentCulture));
            }
            
        }

        /// <summary>
        /// WriteSchema stores column types and keys along with the rows. XmlStringToDataTable reads
        /// into a fresh table with no columns, so the schema in the string is what defines them.
        /// </summary>
        private string DataTableToXmlString(DataTable dt)
        {
            StringWriter sw = new StringWriter();
            dt.WriteXml(sw, XmlWriteMode.WriteSchema);
            return sw.ToString();
        }

        /// <summary>
        /// Returns a new table instance. Callers assign it to a field and rebind, because existing
        /// views still belong to the old table.
        /// </summary>
        private DataTable XmlStringToDataTable(string xml)
        {
            DataTable dt = new DataTable();
            StringReader sr = new StringReader(xml);
            dt.ReadXml(sr);
            return dt;
        }

        /// <summary>
        /// Adds a material keyed by the combo box text, or overwrites it after confirmation,
        /// storing price, ME and unit, then persists the whole table.
        /// </summary>
        private async void btnAddToMaterialList_Click(object sender, RoutedEventArgs e)
        {
            if (cbMaterials.Text == "")
            {
                await this.ShowMessageAsync(rm.GetString("message_missing_material_name_title", Thread.CurrentThread.CurrentCulture),
                                            rm.GetString("message_missing_material_name_content", Thread.CurrentThread.CurrentCulture));
                cbMaterials.Focus();
                return;
            }


         

            // A null field makes the lifted comparison false and leads to the missing-info
            // message; zero passes this check.
            if (dupPriceMaterialPerME.Value >= 0 && iupME.Value >= 0)
            {
                //Check if item exists
                DataRow row = materials.Rows.Find(cbMaterials.Text);

                if (row != null)
                {
                    var result = await this.ShowMessageAsync(rm.GetString("message_material_already_exists_title", Thread.CurrentThread.CurrentCulture),
                                                                        rm.GetString("message_material_already_exists_content", Thread.CurrentThread.CurrentCulture).Replace("[material]", cbMaterials.Text),
                                                                        MessageDialogStyle.AffirmativeAndNegative);
                    // Declining leaves the row unchanged and returns focus to the name so it can
                    // be edited.
                    if (result == MessageDialogResult.Affirmative)
                    {
                        row["PRICE"] = (double)dupPriceMaterialPerME.Value;
                        row["ME"] = iupME.Value;
                        row["UNIT"] = cbUnitMaterial.Text;

                        // The whole table is serialized again on every change, not just the edited
                        // row.
                        tableMaterialAsXml = DataTableToXmlString(materials);
                        Properties.Settings.Default.Save();

                        await this.ShowMessageAsync(rm.GetString("message_material_changed_title", Thread.CurrentThread.CurrentCulture),
                                                                        rm.GetString("message_material_changed_content", Thread.CurrentThread.CurrentCulture).Replace("[material]", cbMaterials.Text));
                    }
                    else
                    {
                        cbMaterials.Focus();
                    }
                }
                else
                {
                    // Add
                    DataRow rowAdd = materials.NewRow();
                    rowAdd["MATERIAL"] = cbMaterials.Text;
                    rowAdd["PRICE"] = (double)dupPriceMaterialPerME.Value;
                    rowAdd["ME"] = iupME.Value;
                    rowAdd["UNIT"] = cbUnitMaterial.Text;
                    materials.Rows.Add(rowAdd);

                    tableMaterialAsXml = DataTableToXmlString(materials);
                    Properties.Settings.Default.Save();

                    await this.ShowMessageAsync(rm.GetString("message_material_added_title", Thread.CurrentThread.CurrentCulture),
                                                                    rm.GetString("message_material_added_content", Thread.CurrentThread.CurrentCulture).Replace("[material]", cbMaterials.Text));
  
                }
            }
            else
            {
                await this.ShowMessageAsync(rm.GetString("message_missing_material_info_title", Thread.CurrentThread.CurrentCulture),
                                        rm.GetString("message_missing_material_info_content", Thread.CurrentThread.CurrentCulture));
            }

        }

        /// <summary>
        /// Follows the same pattern as the material handler, for profiles: a name is required, an
        /// existing profile is overwritten after confirmation, otherwise a new one is added, and
        /// the whole table is persisted each time.
        /// </summary>
        private async void btnSaveAsProfile_Click(object sender, RoutedEventArgs e)
        {
            if (cbProfiles.Text == "")
            {
                await this.ShowMessageAsync(rm.GetString("message_missing_name_title", Thread.CurrentThread.CurrentCulture),
                                            rm.GetString("message_missing_name_content", Thread.CurrentThread.CurrentCulture));
                cbProfiles.Focus();
                return;
            }
            // These three controls are checked because their .Value.Value is read below and would
            // throw on null; sProfit is a plain double and needs no check.
            if (dupPowerPrinter.Value == null || dupEnergyPriceInCt.Value == null || iupCopies.Value == null)
            {
                await this.ShowMessageAsync(rm.GetString("message_wrong_input_title", Thread.CurrentThread.CurrentCulture), rm.GetString("message_wrong_input_content", Thread.CurrentThread.CurrentCulture));
                return;
            }


            //Check if item exists
            DataRow row = profiles.Rows.Find(cbProfiles.Text);
           
            if (row != null)
            {
                var result = await this.ShowMessageAsync(rm.GetString("message_profile_exists_title", Thread.CurrentThread.CurrentCulture),
                                                                    rm.GetString("message_profile_exists_content", Thread.CurrentThread.CurrentCulture).Replace("[profile]", cbProfiles.Text),
                                                                    MessageDialogStyle.AffirmativeAndNegative);
                if (result == MessageDialogResult.Affirmative)
                {
                    // Values are stored with the column types: doubles for power, profit and
                    // energy price, an int for copies, and the currency text.
                    row["PRINTER_POWER"] = dupPowerPrinter.Value.Value;
                    row["PROFIT"] = sProfit.Value;
                    row["ENGERY_PRICE"] = dupEnergyPriceInCt.Value.Value;
                    row["COPIES"] = iupCopies.Value.Value;
                    row["CURRENCY"] = cbCurrencies.Text;
                    tableProfilesAsXml = DataTableToXmlString(profiles);
                    Properties.Settings.Default.Save();

                    await this.ShowMessageAsync(rm.GetString("message_profile_changed_title", Thread.CurrentThread.CurrentCulture),
                                                                    rm.GetString("message_profile_changed_content", Thread.CurrentThread.CurrentCulture).Replace("[profile]", cbProfiles.Text));
                }
                else
                {
                    cbProfiles.Focus();
                }

            }
            else
            {
                // Add
                DataRow rowAdd = profiles.NewRow();
                rowAdd["PROFILE"] = cbProfiles.Text;
                rowAdd["PRINTER_POWER"] = dupPowerPrinter.Value.Value;
                rowAdd["PROFIT"] = sProfit.Value;
                rowAdd["ENGERY_PRICE"] = dupEnergyPriceInCt.Value.Value;
                rowAdd["COPIES"] = iupCopies.Value.Value;
                rowAdd["CURRENCY"] = cbCurrencies.Text;
                profiles.Rows.Add(rowAdd);

                tableProfilesAsXml = DataTableToXmlString(profiles);
                Properties.Settings.Default.Save();

                await this.ShowMessageAsync(rm.GetString("message_profile_added_title", Thread.CurrentThread.CurrentCulture),
                                                                rm.GetString("message_profile_added_content", Thread.CurrentThread.CurrentCulture).Replace("[profile]", cbProfiles.Text));
            }
        }

        /// <summary>
        /// The name is checked first. A named template whose price is empty, zero or negative falls
        /// through both branches, and nothing happens, with no message.
        /// </summary>
        private async void btnAddToWorkTemplates_Click(object sender, RoutedEventArgs e)
        {
            if (cbWorkTemplates.Text == "")
            {
                await this.ShowMessageAsync(rm.GetString("message_additional_work_name_title", Thread.CurrentThread.CurrentCulture),
                                            rm.GetString("message_additional_work_name_content", Thread.CurrentThread.CurrentCulture));
                cbWorkTemplates.Focus();
            }
            else if (cbWorkTemplates.Text != "" && dupWorkTemplatesPricePerHour.Value > 0)
            {
                // Check if item exists
                DataRow row = WorkTemplates.Rows.Find(cbWorkTemplates.Text);

                if (row != null)
                {
                    var result = await this.ShowMessageAsync(rm.GetString("message_additional_work_exits_title", Thread.CurrentThread.CurrentCulture),
                                                                     rm.GetString("message_additional_work_exits_content", Thread.CurrentThread.CurrentCulture).Replace("[work]", cbWorkTemplates.Text),
                                                                        MessageDialogStyle.AffirmativeAndNegative);
                    if (result == MessageDialogResult.Affirmative)
                    {
                        // Only the hourly rate is updated; rows already in additionalWork keep the
                        // rate they were added with.
                        row["PRICE PER HOUR"] = (double)dupWorkTemplatesPricePerHour.Value;
                        tableWorkTemplateAsXml = DataTableToXmlString(WorkTemplates);
                        Properties.Settings.Default.Save();

                        await this.ShowMessageAsync(rm.GetString("message_additional_work_changed_title", Thread.CurrentThread.CurrentCulture),
                                                                        rm.GetString("message_additional_work_changed_content", Thread.CurrentThread.CurrentCulture).Replace("[work]", cbWorkTemplates.Text));
                    }
                    else
                    {
                        cbWorkTemplates.Focus();
                    }
                }
                else
                {
                    // Add
                    DataRow rowAdd = WorkTemplates.NewRow();
                    rowAdd["NAME"] = cbWorkTemplates.Text;
                    rowAdd["PRICE PER HOUR"] = (double)dupWorkTemplatesPricePerHour.Value;
                    WorkTemplates.Rows.Add(rowAdd);

                    tableWorkTemplateAsXml = DataTableToXmlString(WorkTemplates);
                    Properties.Settings.Default.Save();

                    await this.ShowMessageAsync(rm.GetString("message_additional_work_added_title", Thread.CurrentThread.CurrentCulture),
                                                                       rm.GetString("message_additional_work_added_content", Thread.CurrentThread.CurrentCulture).Replace("[work]", cbWorkTemplates.Text));
                }


            }
        }

        /// <summary>
        /// Change attributes when profile changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLoadProfile_Click(object sender, RoutedEventArgs e)
        {
            // Applies the selected profile again even when the selection has not changed, which
            // SelectionChanged alone would not do. The handler ignores its event argument, so null
            // is passed.
            cbProfiles_SelectionChanged(cbProfiles, null);
        }
        /// <summary>
        /// Change attributes when profile changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbProfiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // rowView is null when nothing is selected, and then the inputs are left as they are.
            var combobox = sender as ComboBox;
            DataRowView rowView = combobox.SelectedItem as DataRowView;
            if (rowView != null)
            {
                // The casts expect the stored column types: double for PRINTER_POWER, PROFIT and
                // ENGERY_PRICE, and int for COPIES.
                dupPowerPrinter.Value = (double)rowView["PRINTER_POWER"];
                sProfit.Value = (double)rowView["PROFIT"];
                dupEnergyPriceInCt.Value = (double)rowView["ENGERY_PRICE"];
                iupCopies.Value = (int)rowView["COPIES"];
                // ToString turns a DBNull currency from an upgraded table into an empty string.
                cbCurrencies.SelectedValue =  rowView["CURRENCY"].ToString();

            }
        }
        /// <summary>
        /// Change attributes when materials changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbMaterials_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combobox = sender as ComboBox;
            DataRowView rowView = combobox.SelectedItem as DataRowView;
            if (rowView != null)
            {
                dupPriceMaterialPerME.Value = (double)rowView["PRICE"];
                iupME.Value = (int)rowView["ME"];

                // ToString turns a DBNull unit from an upgraded table into an empty string, which
                // Find does not match, so the unit selection stays as it was.
                String unit = rowView["UNIT"].ToString();
                DataRow unitRow = units.Rows.Find(unit);
                if(unitRow != null)
                {
                    // The row index equals the item index because cbUnitMaterial shows
                    // units.DefaultView in insertion order.
                    cbUnitMaterial.SelectedIndex = units.Rows.IndexOf(unitRow);
                }
                

            }
        }

        /// <summary>
        /// Open manage window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miManage_Click(object sender, RoutedEventArgs e)
        {

            // The settings window receives both tables by ref, so it can edit them or replace the
            // field instances.
            frmSettings newfrmSettings = new frmSettings(ref materials, ref profiles, MyConfiguration);
            newfrmSettings.ShowDialog();
          
            // On OK the current tables, including any replacement, are serialized and saved. On
            // cancel the stored XML is loaded again to drop the dialog's edits, and the combo
            // boxes are rebound to the new tables.
            if (newfrmSettings.DialogResult.HasValue && newfrmSettings.DialogResult.Value == true)
            {
                tableMaterialAsXml = DataTableToXmlString(materials);
                tableProfilesAsXml = DataTableToXmlString(profiles);
                Properties.Settings.Default.Save();
            }else
            {
                // Load previous
                if(tableMaterialAsXml != "")
                {
                    // The reload happens only when something was stored; with empty settings,
                    // edits made in the dialog stay in the in-memory table.
                    materials = XmlStringToDataTable(tableMaterialAsXml);
                    cbMaterials.ItemsSource = materials.DefaultView;
                }

                if (tableProfilesAsXml != "")
                {
                    profiles = XmlStringToDataTable(tableProfilesAsXml);
                    cbProfiles.ItemsSource = profiles.DefaultView;
                }
            }
        }

        private void cbUnitMaterial_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combobox = sender as ComboBox;
            DataRowView rowView = combobox.SelectedItem as DataRowView;
            if (rowView != null)
            {
               // Shows the currency over the purchase unit, as cbCurrencies_SelectionChanged does
               // from the other side, so the label is rebuilt whichever of the two changes.
               lblPricePerME.Content = cbCurrencies.Text + "/" + rowView["UNIT"].ToString();
            }
        }

        private void cbUnitMaterialUsed_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combobox = sender as ComboBox;
            DataRowView rowView = combobox.SelectedItem as DataRowView;
            if (rowView != null)
            {
                // Shows the used unit next to the amount of material.
                lblME.Content = rowView["UNIT"].ToString();
            }
        }

        private void cbCurrencies_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combobox = sender as ComboBox;
            if(combobox.SelectedItem != null)
            {
                // Items are ComboBoxItem elements whose Content is the currency text; that text is
                // what profiles store in CURRENCY and what is compared with GENERAL_CURRENCY.
                ComboBoxItem rowView = combobox.SelectedItem as ComboBoxItem;
                lblPricePerME.Content = rowView.Content + "/" + cbUnitMaterial.Text;

               
                // Save to settings
                if (MyConfiguration != null)
                {
                    // Saves the configuration only when the currency actually changes, so
                    // selecting the same currency again writes nothing.
                    if(MyConfiguration.GENERAL_CURRENCY != rowView.Content.ToString())
                    {
                        MyConfiguration.GENERAL_CURRENCY = rowView.Content.ToString();
                        // Persists through ConfigurationFile, which is separate from the
                        // Properties.Settings store used for the tables.
                        ConfigurationFile.Save(MyConfiguration);
                    }
                }

            }
        }

        /// <summary>
        /// Adds the template name and rate plus the entered duration to the in-memory list; invalid
        /// input is ignored with no message.
        /// </summary>
        private void btnAddToAdditonalWorks_Click(object sender, RoutedEventArgs e)
        {
            if (cbWorkTemplates.Text != "" && dupWorkTemplatesPricePerHour.Value > 0 && dupWorkDuration.Value > 0)
            {

                DataRow rowAdd = additionalWork.NewRow();
                rowAdd["NAME"] = cbWorkTemplates.Text;
                rowAdd["PRICE PER HOUR"] = (double)dupWorkTemplatesPricePerHour.Value;
                rowAdd["DURATION"] = (double)dupWorkDuration.Value;
                try
                {
                    // A name already in the list violates the NAME key and throws
                    // ConstraintException, and the row is not added.
                    additionalWork.Rows.Add(rowAdd);
                }
                catch (ConstraintException)
                {
                    // The dialog is started without await because this handler is not async, so
                    // the method returns while the message is still shown.
                    this.ShowMessageAsync(rm.GetString("message_additional_work_already_added_title", Thread.CurrentThread.CurrentCulture),
                                                                       rm.GetString("message_additional_work_already_added_content", Thread.CurrentThread.CurrentCulture).Replace("[work]", cbWorkTemplates.Text));
                }
            }
        }

        private void cbWorkTemplates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combobox = sender as ComboBox;
            DataRowView rowView = combobox.SelectedItem as DataRowView;
            if (rowView != null)
            {
                // Only the rate is copied from the template; the duration is left for the user to
                // enter.
                dupWorkTemplatesPricePerHour.Value = (double)rowView["PRICE PER HOUR"];
            }
        }

        private async void miDonateViaPayPal_Click(object sender, RoutedEventArgs e)
        {
            var result = await this.ShowMessageAsync(rm.GetString("message_go_to_paypal_title", Thread.CurrentThread.CurrentCulture),
                                                                     rm.GetString("message_go_to_paypal_content", Thread.CurrentThread.CurrentCulture),
                                                                        MessageDialogStyle.AffirmativeAndNegative);
            if (result == MessageDialogResult.Affirmative)
            {
                // Process.Start receives the address string and hands it to the shell to open.
                System.Diagnostics.Process.Start(link_paypal);
            }
            
        }

        private async void miSupport_Click(object sender, RoutedEventArgs e)
        {
            // The confirmation text shows the address through the [url] token before it is opened.
            var result = await this.ShowMessageAsync(rm.GetString("message_open_url_title", Thread.CurrentThread.CurrentCulture),
                                                                     rm.GetString("message_open_url_content", Thread.CurrentThread.CurrentCulture).Replace("[url]", link_support),
                                                                        MessageDialogStyle.AffirmativeAndNegative);
            if (result == MessageDialogResult.Affirmative)
            {
                System.Diagnostics.Process.Start(link_support);
            }
        }

        private async void miDocumentation_Click(object sender, RoutedEventArgs e)
        {
            var result = await this.ShowMessageAsync(rm.GetString("message_open_url_title", Thread.CurrentThread.CurrentCulture),
                                                                     rm.GetString("message_open_url_content", Thread.CurrentThread.CurrentCulture).Replace("[url]", link_docs),
                                                                        MessageDialogStyle.AffirmativeAndNegative);
            if (result == MessageDialogResult.Affirmative)
            {
                System.Diagnostics.Process.Start(link_docs);
            }
        }

        private void miAbout_Click(object sender, RoutedEventArgs e)
        {
            // Opens the about panel by setting IsOpen; nothing in this class closes it again.
            about.IsOpen = true;
        }

        #endregion Events

    }
}
