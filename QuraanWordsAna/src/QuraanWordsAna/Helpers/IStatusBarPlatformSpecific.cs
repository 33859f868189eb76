/*
 * Declares one SetColor method, taking a Xamarin.Forms Color, for platform implementations.
 */
namespace QuraanWordsAna.Helpers
{
    using Xamarin.Forms;

    public interface IStatusBarPlatformSpecific
    {
        void SetColor(Color color);
    }
}
