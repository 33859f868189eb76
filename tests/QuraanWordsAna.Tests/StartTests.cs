/*
 * Checks the app's start. The first two page lines logged must be PubPage then LoginPage, and
 * LoginPage's root Grid must take DrkMinClr from the Dark theme saved before the launch. The
 * Android status bar must get the light theme's Drk17thClr. The saved theme is set back to Light
 * in finally.
 */
using Android.App;
using QuraanWordsAna.Droid;
using QuraanWordsAna.Helpers;
using QuraanWordsAna.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static QuraanWordsAna.Tests.Phone;

namespace QuraanWordsAna.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task StartShowsPubPageThenLoginPageInTheSavedThemesColours()
        {
            Settings.svDF_Theme = "Dark";
            try
            {
                LoginPage login = await Launch();

                var shown = Lines.Where(l => l.StartsWith("page: ")).ToList();
                Assert.Equal(new[] { "page: PubPage", "page: LoginPage" }, shown.Take(2));
                Color dark = (Color)new Themes.Dark()["DrkMinClr"];
                Assert.Equal(dark, await On(() => ((Grid)login.Content).BackgroundColor));
            }
            finally
            {
                Settings.svDF_Theme = "Light";
            }
        }

        [Fact]
        public async Task LoginPageColoursTheStatusBar()
        {
            await Launch();

            Color expected = (Color)new Themes.Light()["Drk17thClr"];
            // The colours are compared as Android Argb ints after converting the Forms colour with
            // ToAndroid.
            Assert.Equal(expected.ToAndroid().Argb, MainActivity.Instance.Window.StatusBarColor.Argb);
        }
    }
}
