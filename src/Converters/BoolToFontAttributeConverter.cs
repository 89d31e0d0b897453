/*
 * Turns a bound selection flag into a row's font attribute: only a boxed true gives bold, so
 * false, null or any non-bool value shows as normal.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DorleDex.Converters
{
    /// <summary>
    /// A selected row shows in bold.
    /// </summary>
    public class BoolToFontAttributeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isSelected && isSelected ? FontAttributes.Bold : FontAttributes.None;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings through this converter must be one-way, because converting back throws.
            throw new NotSupportedException();
        }
    }
}
