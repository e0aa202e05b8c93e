/*
 * A WPF value converter that sizes an element from a list box width, using a fixed width for
 * narrow lists. It converts one way only.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace LayoutConverters
{
	internal sealed class ScaledWidthConverter : IValueConverter
	{
		/// <summary>
		/// Widths above 800 use a quarter plus 2, so 1000 gives 252. Widths of 800 or less give
		/// 152.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var listBoxWidth = (double)value;

			if (listBoxWidth > 800)
			{
				return listBoxWidth * 0.25 + 2;
			}
			return 152.0;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}
}
