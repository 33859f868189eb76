// Stand-in for the Android device: the activity's window, keeping its flags and status bar colour.
using System;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        None = 0,
        Fullscreen = 0x400,
        KeepScreenOn = 0x80,
        TranslucentStatus = 0x4000000,
        TranslucentNavigation = 0x8000000,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000)
    }

    public class Window
    {
        /// <summary>
        /// This stub starts with TranslucentStatus; on Android the theme sets the starting flags.
        /// </summary>
        public WindowManagerFlags Flags { get; private set; } = WindowManagerFlags.TranslucentStatus;

        public Graphics.Color StatusBarColor { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;

        public void SetStatusBarColor(Graphics.Color color) => StatusBarColor = color;
    }
}
