/*
 * Stand-in for the number boxes of the Xceed Extended WPF Toolkit, which the NuGet registry here
 * does not serve. Written from the calls in src/: a text box whose nullable Value follows what is
 * typed (null when it is empty or no number) and is kept at or above Minimum.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Xceed.Wpf.Toolkit.Primitives;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit.PropertyGrid")]

namespace Xceed.Wpf.Toolkit.Primitives
{
	public abstract class UpDownBase<T> : TextBox where T : struct
	{
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(T?), typeof(UpDownBase<T>),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

		public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(T?), typeof(UpDownBase<T>),
			new PropertyMetadata(null, (d, e) => d.CoerceValue(ValueProperty)));

		private bool typing;

		public T? Value
		{
			get { return (T?)GetValue(ValueProperty); }
			set { SetValue(ValueProperty, value); }
		}

		public T? Minimum
		{
			get { return (T?)GetValue(MinimumProperty); }
			set { SetValue(MinimumProperty, value); }
		}

		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			base.OnTextChanged(e);
			if (typing)
				return;
			typing = true;
			Value = Parse(Text);
			typing = false;
		}

		/// <summary>
		/// On leaving the box, the text shows the value that was kept, such as the minimum in place
		/// of a smaller number.
		/// </summary>
		protected override void OnLostFocus(RoutedEventArgs e)
		{
			base.OnLostFocus(e);
			ShowValue();
		}

		private static T? Parse(string text)
		{
			try
			{
				return String.IsNullOrWhiteSpace(text) ? (T?)null : (T)Convert.ChangeType(text, typeof(T), CultureInfo.CurrentCulture);
			}
			catch (Exception ex) when (ex is FormatException || ex is OverflowException)
			{
				return null;
			}
		}

		private void ShowValue()
		{
			typing = true;
			Text = Convert.ToString(Value, CultureInfo.CurrentCulture);
			typing = false;
		}

		private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var box = (UpDownBase<T>)d;
			if (!box.typing)
				box.ShowValue();
		}

		private static object CoerceValue(DependencyObject d, object value)
		{
			var minimum = ((UpDownBase<T>)d).Minimum;
			if (value != null && minimum != null && Comparer<T>.Default.Compare((T)value, minimum.Value) < 0)
				return minimum;
			return value;
		}
	}
}

namespace Xceed.Wpf.Toolkit
{
	public class DoubleUpDown : UpDownBase<double>
	{
	}

	public class IntegerUpDown : UpDownBase<int>
	{
	}
}
