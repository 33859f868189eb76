/*
 * Replaces all application resources with those of a theme type found by name.
 */
using System;
using System.Reflection;
using Xamarin.Forms;

namespace QuraanWordsAna.Helpers
{
    public class ThemeManager
    {
        [Obsolete]
        public static void ChangeTheme(string themeName)
        {
            Application.Current.Resources.Clear();
            Application.Current.Resources.MergedDictionaries.Clear();

            // The type name joins this assembly's name, Themes and themeName, and a name with no
            // match gives null.
            Type type = System.Type.GetType($"{typeof(ThemeManager).Assembly.GetName().Name}.Themes.{themeName}");
            Application.Current.Resources.MergedWith = type;

        }
    }
}
