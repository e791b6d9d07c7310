/*
 * Lists every MahApps accent as property-grid choices, in ThemeManager order.
 */
using MahApps.Metro;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace _3DPrintCost
{
	public class ThemeAccents : IItemsSource
	{
		public ItemCollection GetValues()
		{
			var ic = new ItemCollection();
			foreach (var accent in ThemeManager.Accents)
			{
				ic.Add(accent);
			}
			return ic;
		}
	}
}
