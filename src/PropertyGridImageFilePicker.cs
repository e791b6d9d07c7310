/*
 * Builds a property-grid editor for an image path: a 128-wide preview, a stretching text box and a
 * browse button in one row. The preview and the text box share one two-way binding to the item's
 * Value, so typing a path or choosing a file updates both.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace _3DPrintCost
{
	public class PropertyGridImageFilePicker : ITypeEditor
	{
		public FrameworkElement ResolveEditor(PropertyItem propertyItem)
		{
			var grid = new Grid();
			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto});
			grid.ColumnDefinitions.Add(new ColumnDefinition());
			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });

			var image = new Image();
			image.Width = 128;
			Grid.SetColumn(image, 0);

			var textbox = new TextBox();
			textbox.HorizontalAlignment = HorizontalAlignment.Stretch;
			var valueBinding = new Binding("Value");
			valueBinding.Source = propertyItem;
			valueBinding.Mode = BindingMode.TwoWay;
			BindingOperations.SetBinding(textbox, TextBox.TextProperty, valueBinding);
			// The same binding feeds Image.Source, where WPF converts the path string into an
			// image.
			BindingOperations.SetBinding(image, Image.SourceProperty, valueBinding);
			Grid.SetColumn(textbox, 1);

			var button = new Button();
			button.Content = "...";
			// The Tag carries the property item so the shared click handler knows which item to
			// update.
			button.Tag = propertyItem;
			button.Click += button_Click;
			Grid.SetColumn(button, 2);

			grid.Children.Add(image);
			grid.Children.Add(textbox);
			grid.Children.Add(button);

			return grid;
		}

		private void button_Click(object sender, RoutedEventArgs e)
		{
			var propertyItem = ((Button)sender).Tag as PropertyItem;
			if (propertyItem == null) return;

			var dialog = new OpenFileDialog();
			dialog.Filter = "Image File (*.jpg; *.jpeg; *.png)|*.jpg; *.jpeg; *.png";
			// ShowDialog returns a nullable bool, so only an explicit OK sets the value;
			// cancelling leaves it as it was.
			if (dialog.ShowDialog() == true)
				propertyItem.Value = dialog.FileName;
		}
	}
}
