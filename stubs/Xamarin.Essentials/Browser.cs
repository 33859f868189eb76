// Stand-in for the Xamarin.Essentials package (the served one throws off a device): opens links in the device's browser.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Opening a link prints <c>browser: url</c>. A string that is not an absolute URI throws
    /// (ArgumentNullException or UriFormatException) before anything opens.
    /// </summary>
    public static class Browser
    {
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }

            return OpenAsync(new Uri(uri), launchMode);
        }

        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }

            Console.Out.WriteLine($"browser: {uri.OriginalString}");
            return Task.CompletedTask;
        }
    }
}
