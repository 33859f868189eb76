// Stand-in for the Xamarin.Essentials package (the served one throws off a device): the screen.
namespace Xamarin.Essentials
{
    public static class DeviceDisplay
    {
        /// <summary>Whether the screen is kept from turning off; only remembered here.</summary>
        public static bool KeepScreenOn { get; set; }
    }
}
