using System;
using System.Globalization;
using Xamarin.Forms;

namespace QuraanWordsAna.Converters
{
    /// <summary>
    /// True for a number above zero, such as a text length.
    /// </summary>
    public class IntToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is int n && n > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
