// Stand-in for the Rg.Plugins.Popup package (not served here): the platform entry point.
namespace Rg.Plugins.Popup
{
    /// <summary>
    /// Platform set-up. The Android head calls <c>Popup.Init(this)</c> with its activity; the
    /// stand-in only remembers it, since popups are kept by <see cref="Services.PopupNavigation"/>.
    /// </summary>
    public static class Popup
    {
        internal static object Context { get; private set; }

        public static void Init(object context)
        {
            Context = context;
        }
    }
}
