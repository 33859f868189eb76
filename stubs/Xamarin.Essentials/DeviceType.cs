// Stand-in for the Xamarin.Essentials package (the served one throws off a device): whether the device is real hardware or emulated.
namespace Xamarin.Essentials
{
    public enum DeviceType
    {
        Unknown,
        Physical,
        Virtual
    }
}
