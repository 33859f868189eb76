// Stand-in for Xamarin.Forms' Android platform: Forms.Init wires Xamarin.Forms to the stand-in
// device (platform services on its main thread, device info, system styles).
using System;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            MainLooper looper = MainLooper.Instance;
            if (looper == null || !looper.IsMainThread)
                throw new InvalidOperationException("Forms.Init must run on the stand-in device's main thread.");
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Ticker.SetDefault(null);
            DependencyService.Register<ISystemResourcesProvider, AndroidSystemResourcesProvider>();
            IsInitialized = true;
        }
    }
}
