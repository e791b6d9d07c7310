/*
 * Supplies a combo-box editor that lists the MahApps accents by name, with SelectedItem bound to
 * the property item's Value. Each selection is also applied to the running application at once,
 * keeping the current app theme, so the accent can be seen before it is saved.
 */
using MahApps.Metro;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace _3DPrintCost
{
	public class AccentSelectorBoxEditor : ITypeEditor
	{
		public FrameworkElement ResolveEditor(PropertyItem propertyItem)
		{
			ComboBox cb = new ComboBox { ItemsSource = ThemeManager.Accents };
			// The handler is attached before the binding below, so a selection made through the
			// binding can also apply the accent.
			cb.SelectionChanged += cb_SelectionChanged;
			cb.SelectedValuePath = "Name";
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
			// The binding is two-way unless the item is read-only, so a pick also writes the
			// Accent object back to the Configuration property.
			b.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;
			BindingOperations.SetBinding(cb, Selector.SelectedItemProperty, b);

			return cb;
		}

		void cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var accent = (sender as ComboBox).SelectedItem as Accent;
			if (accent != null)
			{
				// DetectAppStyle yields the current theme and accent. Item1, the theme, is kept so
				// that only the accent changes.
				var tupple = ThemeManager.DetectAppStyle(Application.Current);

				ThemeManager.ChangeAppStyle(Application.Current, accent, tupple.Item1);
			}
		}
	}
}
