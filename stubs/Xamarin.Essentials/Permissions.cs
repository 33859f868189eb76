// Stand-in for the Xamarin.Essentials package (the served one throws off a device): runtime permissions.
namespace Xamarin.Essentials
{
    /// <summary>The app imports it with <c>using static</c> but asks for no permission.</summary>
    public static class Permissions
    {
    }
}
