using System;
using System.Globalization;
using Xamarin.Forms;

namespace DorleDex.Converters
{
    /// <summary>
    /// An empty text shows in the grey of a prompt, a filled one in black.
    /// </summary>
    public class StringColourConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value as string) ? Color.Gray : Color.Black;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
