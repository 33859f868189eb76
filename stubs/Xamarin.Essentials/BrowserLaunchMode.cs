// Stand-in for the Xamarin.Essentials package (the served one throws off a device): where a link opens.
namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }
}
