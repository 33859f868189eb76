/*
 * Colors the Android status bar through the window of MainActivity.Instance, on Lollipop or later
 * only.
 */
using Android.OS;
using Android.Views;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace QuraanWordsAna.Droid
{
    public class StatusBarPlatformSpecific : Helpers.IStatusBarPlatformSpecific
    {
      
        public void SetColor(Color color)
        {
            if (Device.RuntimePlatform == "Android") //requires Device class from Xamarin.Forms
            {
                // Older versions lack a status bar color call, so nothing changes there.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                {
                    var window = ((Android.App.Activity)MainActivity.Instance).Window;
                    // The window must draw system bar backgrounds without translucent status for
                    // the set color to show.
                    window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                    window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                    window.SetStatusBarColor(color.ToAndroid());
                }
            }
        }
       
    }
}
