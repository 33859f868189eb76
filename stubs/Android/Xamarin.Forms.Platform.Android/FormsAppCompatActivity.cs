// Stand-in for Xamarin.Forms' Android platform: the activity that hosts a Xamarin.Forms application.
using System;
using Android.OS;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Shows the application's MainPage; as on a device, the application starts and the page
        /// appears once OnCreate has returned.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            if (application == null)
                throw new ArgumentNullException(nameof(application));
            if (!Forms.IsInitialized)
                throw new InvalidOperationException("Call Forms.Init() before LoadApplication()");
            Application.SetCurrentApplication(application);
            var platform = new AndroidPlatform(application);
            MainLooper.Instance.Post(() =>
            {
                application.SendStart();
                platform.CurrentPage?.SendAppearing();
            });
        }
    }
}
