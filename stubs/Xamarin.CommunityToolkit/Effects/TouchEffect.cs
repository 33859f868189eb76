// Stand-in for the Xamarin.CommunityToolkit package (not served here): touch feedback set from XAML as xct:TouchEffect.*.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Effects")]

namespace Xamarin.CommunityToolkit.Effects
{
    /// <summary>
    /// Attached touch settings. NativeAnimation asks for the platform's own press feedback
    /// (a ripple on Android); the stand-in device draws nothing, so the value is only kept.
    /// </summary>
    public static class TouchEffect
    {
        public static readonly BindableProperty NativeAnimationProperty =
            BindableProperty.CreateAttached("NativeAnimation", typeof(bool), typeof(TouchEffect), false);

        public static bool GetNativeAnimation(BindableObject bindable)
        {
            return (bool)bindable.GetValue(NativeAnimationProperty);
        }

        public static void SetNativeAnimation(BindableObject bindable, bool value)
        {
            bindable.SetValue(NativeAnimationProperty, value);
        }
    }
}
