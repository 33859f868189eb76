// Stand-in for the Xamarin.CommunityToolkit package (not served here): the snack bar a device shows.
using System;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    /// <summary>
    /// Shows a snack bar: prints <c>snackbar: message</c> (on one line) and stays for its
    /// duration. Nothing taps it here, so no action runs and the result is false, as when a
    /// snack bar times out.
    /// </summary>
    public static class SnackBar
    {
        public static async Task<bool> ShowAsync(VisualElement anchor, SnackBarOptions options)
        {
            if (anchor == null)
            {
                throw new ArgumentNullException(nameof(anchor));
            }

            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            string message = options.MessageOptions?.Message ?? string.Empty;
            message = message.Replace("\r\n", "\n").Trim().Replace('\n', ' ');
            Console.Out.WriteLine($"snackbar: {message}");

            if (options.Duration > TimeSpan.Zero)
            {
                await Task.Delay(options.Duration);
            }

            return false;
        }
    }
}
