/*
 * Stand-in for the property grid of the Xceed Extended WPF Toolkit, which the NuGet registry here
 * does not serve. Written from the calls in src/: one row for each browsable property of the
 * selected object, its display name beside an editor that reads and writes the property through a
 * PropertyItem. The editor is the ITypeEditor named by the property's [Editor], else a combo box of
 * its [ItemsSource], else a text box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
	public class PropertyGrid : ContentControl
	{
		private object selectedObject;

		public object SelectedObject
		{
			get { return selectedObject; }
			set
			{
				selectedObject = value;
				Content = value == null ? null : CreateRows(value);
			}
		}

		private static UIElement CreateRows(object instance)
		{
			var rows = new Grid();
			rows.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			rows.ColumnDefinitions.Add(new ColumnDefinition());
			foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(instance))
			{
				if (!descriptor.IsBrowsable)
					continue;
				var label = new Label { Content = descriptor.DisplayName, ToolTip = descriptor.Description };
				var editor = CreateEditor(new PropertyItem(instance, descriptor), descriptor.Attributes);
				Grid.SetRow(label, rows.RowDefinitions.Count);
				Grid.SetRow(editor, rows.RowDefinitions.Count);
				Grid.SetColumn(editor, 1);
				rows.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				rows.Children.Add(label);
				rows.Children.Add(editor);
			}
			return new ScrollViewer { Content = rows };
		}

		private static FrameworkElement CreateEditor(PropertyItem item, AttributeCollection attributes)
		{
			var editorType = attributes.OfType<EditorAttribute>().Select(editor => Type.GetType(editor.EditorTypeName))
				.FirstOrDefault(type => typeof(ITypeEditor).IsAssignableFrom(type));
			if (editorType != null)
				return ((ITypeEditor)Activator.CreateInstance(editorType)).ResolveEditor(item);

			var binding = new Binding("Value") { Source = item, Mode = item.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay };
			var itemsSource = attributes.OfType<ItemsSourceAttribute>().FirstOrDefault();
			if (itemsSource == null)
			{
				var textBox = new TextBox { IsReadOnly = item.IsReadOnly };
				BindingOperations.SetBinding(textBox, TextBox.TextProperty, binding);
				return textBox;
			}
			var comboBox = new ComboBox { ItemsSource = ((IItemsSource)Activator.CreateInstance(itemsSource.Type)).GetValues() };
			BindingOperations.SetBinding(comboBox, Selector.SelectedItemProperty, binding);
			return comboBox;
		}
	}

	/// <summary>
	/// An item whose Value is a property of the grid's selected object.
	/// </summary>
	public class PropertyItem : INotifyPropertyChanged
	{
		private readonly object instance;
		private readonly PropertyDescriptor descriptor;

		public event PropertyChangedEventHandler PropertyChanged;

		public bool IsReadOnly { get; }

		internal PropertyItem(object instance, PropertyDescriptor descriptor)
		{
			this.instance = instance;
			this.descriptor = descriptor;
			IsReadOnly = descriptor.IsReadOnly;
		}

		public object Value
		{
			get { return descriptor.GetValue(instance); }
			set
			{
				descriptor.SetValue(instance, value);
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));
			}
		}
	}
}

namespace Xceed.Wpf.Toolkit.PropertyGrid.Editors
{
	public interface ITypeEditor
	{
		FrameworkElement ResolveEditor(PropertyItem propertyItem);
	}
}

namespace Xceed.Wpf.Toolkit.PropertyGrid.Attributes
{
	public interface IItemsSource
	{
		ItemCollection GetValues();
	}

	public class ItemCollection : List<object>
	{
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class ItemsSourceAttribute : Attribute
	{
		public ItemsSourceAttribute(Type type)
		{
			Type = type;
		}

		public Type Type { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class CategoryOrderAttribute : Attribute
	{
		public CategoryOrderAttribute(string name, int order)
		{
			Name = name;
			Order = order;
		}

		public string Name { get; }
		public int Order { get; }
	}
}
