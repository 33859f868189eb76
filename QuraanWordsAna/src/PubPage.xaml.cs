/*
 * Applies the saved keep-screen-on and theme settings when the page is built, pushes a login page
 * as a modal the first time the page appears, and writes the page's size and user font size into
 * Settings whenever its allocated size changes. The size is stored under separate keys for
 * landscape and portrait.
 */
#pragma warning disable CS0618 // Type or member is obsolete
using QuraanWordsAna.Helpers;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PubPage : ContentPage
    {
        #region Setup
        /// <summary>
        /// The last size handled by OnSizeAllocated; both start at 0, so the first real allocation
        /// always counts as a change.
        /// </summary>
        double SWidth;
        double SHeight;
        /// <summary>
        /// Stays true for the life of this page instance, so the login modal is not pushed again
        /// when the page reappears after it closes.
        /// </summary>
        bool LoginShown;

        public int UsrTypX { get; set; }

        public string PGnAM = "PubPage";
        #endregion
        #region TopPnSetup
        [Obsolete]
        public PubPage()
        {
            InitializeComponent();

            if (Convert.ToBoolean(Settings.svSYS_KeepScreenOn)) DeviceDisplay.KeepScreenOn = true;

            UsrTypX = 777;

            ThemeActX();
        }
        #endregion

        #region VoidsFuncs
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                // Any exception, such as a missing resource key, is swallowed so the page still
                // appears with the default status bar color.
                DependencyService.Get<IStatusBarPlatformSpecific>().SetColor((Color)App.Current.Resources["Drk17thClr"]);
            }
            catch (Exception) { }

            try
            {
                // The login page is pushed as a modal over this page the first time it appears.
                if (!LoginShown)
                {
                    // Set before the await, so an OnAppearing that runs while the push is still
                    // pending does not push a second login page.
                    LoginShown = true;
                    await Navigation.PushModalAsync(new LoginPage());
                }
            }
            catch (Exception) { }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Written on every call, before the change check, so it always holds the latest width.
            Settings.svSYS_FontOpcDisplyWidth = (int)width;

            // Run if we start or we Change Sizes
            if (width != SWidth || height != SHeight)
            {
                SWidth = width;
                SHeight = height;

                #region Landscape
                // check if is Landscape

                if (width > height)
                {
                    // Only width greater than height counts as landscape; a square size such as
                    // 400 by 400 goes to the portrait branch and its H keys.
                    Settings.svSYS_DeviceWidthV = (int)width;
                    Settings.svSYS_DeviceHeightV = (int)height;

                    Settings.svSYS_FontOpcDisplyUsrFSz = Settings.svSYS_DeviceUsrFntSzDegAddLndW;
                }
                #endregion
                #region Pertrait
                // check if is Pertrait

                else
                {
                    Settings.svSYS_DeviceWidthH = (int)width;
                    Settings.svSYS_DeviceHeightH = (int)height;

                    Settings.svSYS_FontOpcDisplyUsrFSz = Settings.svSYS_DeviceUsrFntSzDegAdd;
                }
                #endregion
            }
        }

        [Obsolete]
        void ThemeActX()
        {
            try
            {
                // If applying the theme throws, the error is ignored and the current theme stays
                // in place.
                ThemeManager.ChangeTheme(Settings.svDF_Theme);
            }
            catch (Exception) { }
        }
        #endregion
    }
}
