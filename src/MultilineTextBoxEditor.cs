/*
 * Gives the property grid a TextBox that accepts Enter as a new line. It is bound to the property
 * item's Value, two-way unless the item is read-only.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace _3DPrintCost
{
	public class MultilineTextBoxEditor : ITypeEditor
	{
		public FrameworkElement ResolveEditor(PropertyItem propertyItem)
		{
			var tb = new TextBox
			{
				AcceptsReturn = true
			};
			
			Binding b = new Binding("Value");
			b.Source = propertyItem;
			// Errors thrown by the setter or reported through IDataErrorInfo show as validation
			// errors on the box.
			b.ValidatesOnExceptions = true;
			b.ValidatesOnDataErrors = true;
			b.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;
			BindingOperations.SetBinding(tb, TextBox.TextProperty, b);
			return tb;
		}
	}
}
