using System;
using System.Globalization;
using System.Windows.Data;

namespace ValueConverters
{
    /// <summary>
    /// value converter that turns an expanded flag into a row height.
    /// </summary>
    internal sealed class BoolToIntConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-bool value throws an InvalidCastException here, and so does null.
            int rowHeightOfExpandedBatch = (bool)value ? 150 : 35;
            // Adds 2 to both heights, so an expanded row gets 152 and a collapsed row gets 37.
            return rowHeightOfExpandedBatch + 2;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding is one-way only, so a height is never converted back into a flag.
            throw new NotSupportedException();
        }
    }
}
