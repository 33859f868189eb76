// Stand-in for the Rg.Plugins.Popup package (not served here): keeps the Events namespace that the app imports.
namespace Rg.Plugins.Popup.Events
{
    /// <summary>The app imports this namespace but uses none of its types.</summary>
    public static class EventsNamespace
    {
    }
}
