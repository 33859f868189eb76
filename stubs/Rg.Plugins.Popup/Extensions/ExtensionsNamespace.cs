// Stand-in for the Rg.Plugins.Popup package (not served here): keeps the Extensions namespace that the app imports.
namespace Rg.Plugins.Popup.Extensions
{
    /// <summary>
    /// The app imports this namespace but calls none of its navigation extensions; it opens and
    /// closes popups through <see cref="Services.PopupNavigation"/>.
    /// </summary>
    public static class ExtensionsNamespace
    {
    }
}
