/*
 * Joins the strdefectnm of each Defect in a bound list into one comma-separated line, such as
 * "Crack, Leak". An empty list gives an empty string, and so does any value that is not an
 * IEnumerable<Defect>, null included.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DorleDex.Models;
using Xamarin.Forms;

namespace DorleDex.Converters
{
    /// <summary>
    /// The names of a product's defects, separated by commas.
    /// </summary>
    public class ListToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IEnumerable<Defect> defects ? string.Join(", ", defects.Select(x => x.strdefectnm)) : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
