// Stand-in for the Rg.Plugins.Popup package (not served here): a page shown above the app's pages.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Interfaces.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    /// <summary>
    /// A content page that <see cref="Services.PopupNavigation"/> shows over the current page.
    /// </summary>
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(IPopupAnimation), typeof(PopupPage));

        /// <summary>Runs when the page is shown and closed with animation; none when null.</summary>
        public IPopupAnimation Animation
        {
            get => (IPopupAnimation)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

        /// <summary>Awaited when an animated close begins, before <see cref="Animation"/> runs.</summary>
        protected virtual Task OnDisappearingAnimationBeginAsync()
        {
            return Task.CompletedTask;
        }

        internal Task DisappearingAnimationBeginAsync()
        {
            return OnDisappearingAnimationBeginAsync();
        }
    }
}
