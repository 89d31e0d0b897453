using System;
using System.Globalization;
using Xamarin.Forms;

namespace DorleDex.Converters
{
    /// <summary>
    /// The border of a picker-like field turns red while it is marked mandatory.
    /// </summary>
    public class MandatoryColourConverterForPicker : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isMandatory && isMandatory ? Color.Red : Color.DimGray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
