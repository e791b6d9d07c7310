/*
 * Supplies a PasswordBox editor for string properties in the property grid. It copies the value in
 * when the editor is built and writes it back to the property item only when focus leaves and the
 * text differs.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace _3DPrintCost
{
	/// <summary>
	/// PropertyGrid editor for editing passwords, obscuring the contents
	/// </summary>
	public class PasswordEditor : ITypeEditor
	{
		private PropertyItem _propertyItem;
		private PasswordBox _passwordBox;

		public FrameworkElement ResolveEditor(PropertyItem propertyItem)
		{
			// Each ResolveEditor call replaces these fields, so OnLostFocus always works on the
			// latest box.
			_propertyItem = propertyItem;

			_passwordBox = new PasswordBox();
			_passwordBox.Password = (String)propertyItem.Value;

			_passwordBox.LostFocus += OnLostFocus;

			return _passwordBox;
		}

		private void OnLostFocus(object sender, RoutedEventArgs e)
		{
			if (!_passwordBox.Password.Equals((String)_propertyItem.Value))
			{
				_propertyItem.Value = _passwordBox.Password;
			}
		}
	}
}
