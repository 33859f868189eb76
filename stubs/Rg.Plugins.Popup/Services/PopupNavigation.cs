// Stand-in for the Rg.Plugins.Popup package (not served here): opens and closes popups.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;

namespace Rg.Plugins.Popup.Services
{
    /// <summary>
    /// The app's entry to the popup stack: <c>PopupNavigation.PushAsync(page)</c> and
    /// <c>PopupNavigation.Instance.PopAsync()</c> both act on the one <see cref="Instance"/>.
    /// </summary>
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();

        public static Task PushAsync(PopupPage page, bool animate = true)
        {
            return Instance.PushAsync(page, animate);
        }
    }
}
