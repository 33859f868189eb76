// Stand-in for the Xamarin.CommunityToolkit package (not served here): what a snack bar shows and for how long.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views.Options
{
    public class SnackBarOptions
    {
        public MessageOptions MessageOptions { get; set; } = new MessageOptions();

        public Color BackgroundColor { get; set; } = Color.Default;

        public TimeSpan Duration { get; set; } = TimeSpan.FromSeconds(3);

        public IEnumerable<SnackBarActionOptions> Actions { get; set; } = Enumerable.Empty<SnackBarActionOptions>();
    }
}
