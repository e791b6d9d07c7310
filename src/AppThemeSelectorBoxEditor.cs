/*
 * Supplies a combo-box editor that lists the MahApps app themes by name, with SelectedItem bound
 * to the property item's Value. Each selection is applied to the running application at once,
 * keeping the current accent.
 */
using MahApps.Metro;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace _3DPrintCost
{
	public class AppThemeSelectorBoxEditor : ITypeEditor
	{
		public FrameworkElement ResolveEditor(PropertyItem propertyItem)
		{
			ComboBox cb = new ComboBox { ItemsSource = ThemeManager.AppThemes };
			cb.SelectionChanged += cb_SelectionChanged;

			var template = new DataTemplate();
			template.DataType = typeof(TextBlock);

			var stackFactory = new FrameworkElementFactory(typeof(StackPanel));
			stackFactory.Name = "stack";
			stackFactory.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

			var titleFactory = new FrameworkElementFactory(typeof(TextBlock));
			titleFactory.Name = "Text";
			titleFactory.SetBinding(TextBlock.TextProperty, new Binding("Name"));

			stackFactory.AppendChild(titleFactory);
			template.VisualTree = stackFactory;
			cb.ItemTemplate = template;

			Binding b = new Binding("Value");
			b.Source = propertyItem;
			b.ValidatesOnExceptions = true;
			b.ValidatesOnDataErrors = true;
			// The binding is two-way unless the item is read-only, so a pick writes the AppTheme
			// object back to the Configuration property.
			b.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;
			BindingOperations.SetBinding(cb, Selector.SelectedItemProperty, b);

			return cb;
		}

		void cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var appTheme = (sender as ComboBox).SelectedItem as AppTheme;
			if (appTheme != null)
			{
				var tupple = ThemeManager.DetectAppStyle(Application.Current);

				// Item2, the current accent, is kept so that only the base theme changes. For
				// example, picking BaseDark while the accent is Blue keeps Blue.
				ThemeManager.ChangeAppStyle(Application.Current, tupple.Item2, appTheme);
			}
		}
	}
}
