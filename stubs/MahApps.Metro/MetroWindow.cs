/*
 * Stand-in for the window, flyouts and tree helper of MahApps.Metro 1.x, which the NuGet registry
 * here does not serve. Written from the calls in src/: a Window drawn with the background and
 * accent that ThemeManager merged into the resources, whose open flyouts lie over its content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
	public class MetroWindow : Window
	{
		public MetroWindow()
		{
			SetResourceReference(BackgroundProperty, "WindowBackgroundBrush");
			SetResourceReference(ForegroundProperty, "WindowForegroundBrush");
			SetResourceReference(BorderBrushProperty, "AccentColorBrush");
			BorderThickness = new Thickness(2);
		}

		public FlyoutsControl Flyouts { get; set; }

		/// <summary>
		/// Once the markup has set both, the content and the flyouts share one grid, the flyouts on
		/// top.
		/// </summary>
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			if (Flyouts == null)
				return;
			var content = (UIElement)Content;
			Content = null;
			var layers = new Grid();
			layers.Children.Add(content);
			layers.Children.Add(Flyouts);
			Content = layers;
		}
	}

	public class FlyoutsControl : ItemsControl
	{
		public FlyoutsControl()
		{
			ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(Grid)));
		}
	}

	public enum Position
	{
		Left,
		Right,
		Top,
		Bottom
	}

	/// <summary>
	/// A panel at one side of the window, shown while IsOpen, with its header and a close button
	/// above its content.
	/// </summary>
	public class Flyout : HeaderedContentControl
	{
		public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(Flyout),
			new PropertyMetadata(false, (d, e) => ((Flyout)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

		public static readonly DependencyProperty PositionProperty = DependencyProperty.Register("Position", typeof(Position), typeof(Flyout),
			new PropertyMetadata(Position.Left, (d, e) => ((Flyout)d).Place()));

		public Flyout()
		{
			Visibility = Visibility.Collapsed;
			SetResourceReference(BackgroundProperty, "WindowBackgroundBrush");
			SetResourceReference(BorderBrushProperty, "AccentColorBrush");
			BorderThickness = new Thickness(1);
			Place();

			var close = new FrameworkElementFactory(typeof(Button));
			close.SetValue(DockPanel.DockProperty, Dock.Right);
			close.SetValue(ContentProperty, "X");
			close.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((sender, e) => IsOpen = false));
			var header = new FrameworkElementFactory(typeof(ContentPresenter));
			header.SetValue(ContentPresenter.ContentSourceProperty, "Header");
			header.SetValue(MarginProperty, new Thickness(5));
			var headerBar = new FrameworkElementFactory(typeof(DockPanel));
			headerBar.SetValue(DockPanel.DockProperty, Dock.Top);
			headerBar.SetResourceReference(Panel.BackgroundProperty, "AccentColorBrush");
			headerBar.AppendChild(close);
			headerBar.AppendChild(header);
			var panel = new FrameworkElementFactory(typeof(DockPanel));
			panel.AppendChild(headerBar);
			panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
			var border = new FrameworkElementFactory(typeof(Border));
			border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
			border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
			border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));
			border.AppendChild(panel);
			Template = new ControlTemplate(typeof(Flyout)) { VisualTree = border };
		}

		public bool IsOpen
		{
			get { return (bool)GetValue(IsOpenProperty); }
			set { SetValue(IsOpenProperty, value); }
		}

		public Position Position
		{
			get { return (Position)GetValue(PositionProperty); }
			set { SetValue(PositionProperty, value); }
		}

		private void Place()
		{
			HorizontalAlignment = Position == Position.Left ? HorizontalAlignment.Left : Position == Position.Right ? HorizontalAlignment.Right : HorizontalAlignment.Stretch;
			VerticalAlignment = Position == Position.Top ? VerticalAlignment.Top : Position == Position.Bottom ? VerticalAlignment.Bottom : VerticalAlignment.Stretch;
		}
	}

	public static class TreeHelper
	{
		/// <summary>
		/// The nearest ancestor of type T, looked for through visual parents and, where there is
		/// none, logical ones; null when there is no such ancestor.
		/// </summary>
		public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
		{
			for (var parent = GetParent(child); parent != null; parent = GetParent(parent))
			{
				if (parent is T)
					return (T)parent;
			}
			return null;
		}

		private static DependencyObject GetParent(DependencyObject child)
		{
			return (child is Visual ? VisualTreeHelper.GetParent(child) : null) ?? LogicalTreeHelper.GetParent(child);
		}
	}
}
