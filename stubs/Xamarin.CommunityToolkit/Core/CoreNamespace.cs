// Stand-in for the Xamarin.CommunityToolkit package (not served here): keeps the Xamarin.CommunityToolkit.Core namespace that the app imports.
namespace Xamarin.CommunityToolkit.Core
{
    /// <summary>The app imports this namespace but uses none of its types.</summary>
    public static class CoreNamespace
    {
    }
}
