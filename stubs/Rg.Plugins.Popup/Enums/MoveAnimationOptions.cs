// Stand-in for the Rg.Plugins.Popup package (not served here): the sides a popup moves in from and out to.
namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions
    {
        Top,
        Bottom,
        Left,
        Right
    }
}
