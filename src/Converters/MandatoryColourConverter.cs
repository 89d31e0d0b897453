using System;
using System.Globalization;
using Xamarin.Forms;

namespace DorleDex.Converters
{
    /// <summary>
    /// A placeholder turns red while its field is marked mandatory.
    /// </summary>
    public class MandatoryColourConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isMandatory && isMandatory ? Color.Red : Color.Gray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
