// Stand-in for the Xamarin.Essentials package (the served one throws off a device): describes the stand-in device, an emulated Android phone.
namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static string Model => "StandIn";

        public static string Manufacturer => "QuraanWordsAna";

        public static string Name => "Stand-in device";

        public static string VersionString => "11";

        public static DevicePlatform Platform => DevicePlatform.Android;

        public static DeviceIdiom Idiom => DeviceIdiom.Phone;

        public static DeviceType DeviceType => DeviceType.Virtual;
    }
}
