/*
 * Maps an integer binding value to an image file name string for Xamarin.Forms bindings, and
 * passes any non-int value through unchanged. Only one-way conversion works, because converting
 * back throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace QuraanWordsAna.Converters
{
    public class IntNToImageSConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {



            // Only a boxed int takes the mapping; null, strings and every other type go to the
            // else branch. For example, a bound 13 yields "Qop13.png".
            if (value is int val)
            {
                // Cases 1 to 17 each return a literal, and several share a file: 1 and 17 give
                // Qop17.png, 2 and 9 give Qop9.png, and 3 and 8 give findX.png.
                switch (val)
                {
                    case 1:
                        {
                            return "Qop17.png";
                        }
                    case 2:
                        {
                            return "Qop9.png";
                        }
                    case 3:
                        {
                            return "findX.png";
                        }
                    case 4:
                        {

                            return "more_x.png";

                        }
                    case 5:
                        {
                            return "Qop5.png";
                        }
                    case 6:
                        {
                            return "Qop6.png";

                        }
                    case 7:
                        {

                            return "Qop7.png";
                        }
                    case 8:
                        {

                            return "findX.png";

                        }
                    case 9:
                        {

                            return "Qop9.png";

                        }
                    // Values 10, 11, 12, 14 and 15 return the same name as the default branch.
                    case 10:
                        {

                            return "settingsShw.png";
                        }
                    case 11:
                        {

                            return "settingsShw.png";

                        }
                    case 12:
                        {

                            return "settingsShw.png";
                        }
                    case 13:
                        {

                            return "Qop13.png";

                        }
                    case 14:
                        {

                            return "settingsShw.png";
                        }
                    case 15:
                        {

                            return "settingsShw.png";
                        }
                    case 16:
                        {

                            return "TargetGoal.png";
                        }
                    case 17:
                        {

                            return "Qop17.png";

                        }

                    // Any int outside 1 to 17, including 0 and negatives, gets settingsShw.png, so
                    // an int input never yields null.
                    default: return "settingsShw.png";

                }


            }
            else
            {
                // A non-int input comes back as the original object, not a file name.
                return value;

            }




        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any binding that pushes a value back to its source hits this exception.
            throw new NotImplementedException();
        }
    }
}
