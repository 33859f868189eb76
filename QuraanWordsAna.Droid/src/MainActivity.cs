/*
 * Android entry point: the launcher activity initializes Xamarin.Forms and the popup plugin,
 * registers the status-bar and exit services, then loads App as the shown application.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using QuraanWordsAna.DependencyServices;
using QuraanWordsAna.Droid.DependencyServices;
using QuraanWordsAna.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace QuraanWordsAna.Droid
{
    /// <summary>
    /// For the listed rotation, size and UI-mode changes, Android keeps this activity rather than
    /// recreating it.
    /// </summary>
    [Activity(Label = "QuraanWordsAna", Icon = "@mipmap/icon", Theme = "@style/MainTheme", MainLauncher = true,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode
            | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize)]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>The running activity; StatusBarPlatformSpecific reaches the window through it.</summary>
        public static MainActivity Instance { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Set before LoadApplication so that pages built by App can reach this activity's
            // window.
            Instance = this;

            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            Rg.Plugins.Popup.Popup.Init(this);
            DependencyService.Register<IStatusBarPlatformSpecific, StatusBarPlatformSpecific>();
            DependencyService.Register<IExitAppInterface, ExitAppInterface_Droid>();

            LoadApplication(new App());
        }
    }
}
