// Stand-in for the Rg.Plugins.Popup package (not served here): scales the content in from one side and out to another.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Interfaces.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
    /// <summary>
    /// The content starts small and shifted toward <see cref="PositionIn"/>, grows into place,
    /// and on closing shrinks while moving toward <see cref="PositionOut"/>.
    /// </summary>
    public class ScaleAnimation : IPopupAnimation
    {
        private const uint Duration = 200;
        private const double SmallScale = 0.8;

        public MoveAnimationOptions PositionIn { get; set; } = MoveAnimationOptions.Bottom;

        public MoveAnimationOptions PositionOut { get; set; } = MoveAnimationOptions.Top;

        public void Preparing(View content, PopupPage page)
        {
            if (content == null)
            {
                return;
            }

            Point offset = Offset(PositionIn, page);
            content.Scale = SmallScale;
            content.TranslationX = offset.X;
            content.TranslationY = offset.Y;
        }

        public Task Appearing(View content, PopupPage page)
        {
            if (content == null)
            {
                return Task.CompletedTask;
            }

            return Task.WhenAll(
                content.ScaleTo(1, Duration, Easing.SinOut),
                content.TranslateTo(0, 0, Duration, Easing.SinOut));
        }

        public Task Disappearing(View content, PopupPage page)
        {
            if (content == null)
            {
                return Task.CompletedTask;
            }

            Point offset = Offset(PositionOut, page);
            return Task.WhenAll(
                content.ScaleTo(SmallScale, Duration, Easing.SinIn),
                content.TranslateTo(offset.X, offset.Y, Duration, Easing.SinIn));
        }

        public void Disposing(View content, PopupPage page)
        {
            if (content == null)
            {
                return;
            }

            content.Scale = 1;
            content.TranslationX = 0;
            content.TranslationY = 0;
        }

        /// <summary>Half the page's size toward the given side (zero while the page has no size).</summary>
        private static Point Offset(MoveAnimationOptions position, Page page)
        {
            double halfWidth = page.Width > 0 ? page.Width / 2 : 0;
            double halfHeight = page.Height > 0 ? page.Height / 2 : 0;
            switch (position)
            {
                case MoveAnimationOptions.Top:
                    return new Point(0, -halfHeight);
                case MoveAnimationOptions.Bottom:
                    return new Point(0, halfHeight);
                case MoveAnimationOptions.Left:
                    return new Point(-halfWidth, 0);
                default:
                    return new Point(halfWidth, 0);
            }
        }
    }
}
