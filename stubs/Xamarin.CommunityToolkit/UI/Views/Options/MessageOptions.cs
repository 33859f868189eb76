// Stand-in for the Xamarin.CommunityToolkit package (not served here): how a snack bar shows its message.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views.Options
{
    public class MessageOptions
    {
        public string Message { get; set; } = string.Empty;

        public Color Foreground { get; set; } = Color.Default;

        public Thickness Padding { get; set; }
    }
}
