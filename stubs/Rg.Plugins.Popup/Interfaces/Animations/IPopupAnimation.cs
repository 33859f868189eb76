// Stand-in for the Rg.Plugins.Popup package (not served here): the contract of a popup animation.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Interfaces.Animations
{
    /// <summary>
    /// Called by the popup navigation around showing and closing a page: Preparing before it
    /// appears, Appearing while it appears, Disappearing while it closes, Disposing after.
    /// </summary>
    public interface IPopupAnimation
    {
        void Preparing(View content, PopupPage page);

        Task Appearing(View content, PopupPage page);

        Task Disappearing(View content, PopupPage page);

        void Disposing(View content, PopupPage page);
    }
}
