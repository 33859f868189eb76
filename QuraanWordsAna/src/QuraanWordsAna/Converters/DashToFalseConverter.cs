using System;
using System.Globalization;
using Xamarin.Forms;

namespace QuraanWordsAna.Converters
{
    /// <summary>
    /// False for the "-" placeholder (or an empty value), true for any real text.
    /// </summary>
    public class DashToFalseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.ToString() != "-" && value.ToString() != "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
