// Stand-in for the Xamarin.CommunityToolkit package (not served here): a snack bar's button.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views.Options
{
    public class SnackBarActionOptions
    {
        /// <summary>Runs when the button is tapped.</summary>
        public Func<Task> Action { get; set; }

        public string Text { get; set; } = string.Empty;

        public Color ForegroundColor { get; set; } = Color.Default;

        public Color BackgroundColor { get; set; } = Color.Default;
    }
}
