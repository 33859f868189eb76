// Stand-in for the Xamarin.Essentials package (the served one throws off a device): the Android head's set-up call.
namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>Called from the activity's OnCreate; the stand-in device needs nothing from it.</summary>
        public static void Init(object activity, object bundle)
        {
        }
    }
}
