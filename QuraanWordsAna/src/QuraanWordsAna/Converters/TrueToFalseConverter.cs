using System;
using System.Globalization;
using Xamarin.Forms;

namespace QuraanWordsAna.Converters
{
    /// <summary>
    /// Inverts a boolean, for views shown while a flag is off.
    /// </summary>
    public class TrueToFalseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }
    }
}
