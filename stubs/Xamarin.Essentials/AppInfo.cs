// Stand-in for the Xamarin.Essentials package (the served one throws off a device): the app's version.
namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static string VersionString => "1.0";

        public static string BuildString => "1";
    }
}
