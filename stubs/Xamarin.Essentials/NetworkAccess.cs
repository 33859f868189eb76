// Stand-in for the Xamarin.Essentials package (the served one throws off a device): how far the network reaches.
namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown,
        None,
        Internet
    }
}
