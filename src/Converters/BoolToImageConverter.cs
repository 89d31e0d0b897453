using System;
using System.Globalization;
using Xamarin.Forms;

namespace DorleDex.Converters
{
    /// <summary>
    /// A ticked or empty check box for a selected or unselected row.
    /// </summary>
    public class BoolToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ImageSource.FromFile(value is bool isSelected && isSelected ? "CheckBoxChecked" : "CheckBoxUnchecked");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
