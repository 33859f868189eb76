// Stand-in for Xamarin.Forms' Android platform: Xamarin.Forms colours as Android colours.
using System;

namespace Xamarin.Forms.Platform.Android
{
    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self)
        {
            return new global::Android.Graphics.Color(Channel(self.R), Channel(self.G), Channel(self.B), Channel(self.A));
        }

        static byte Channel(double value) => (byte)Math.Round(255 * Math.Clamp(value, 0, 1));
    }
}
