/*
 * Binding converter that gives false only when the value's text is "1" (the int 1 or the string
 * "1"); null, 0 or "2" give true, and ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace QuraanWordsAna.Converters
{
    /// <summary>
    /// False for the value 1, true for any other.
    /// </summary>
    public class OneToFalseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString() != "1";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
