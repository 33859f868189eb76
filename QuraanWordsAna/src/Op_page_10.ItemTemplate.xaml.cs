/*
 * Builds the row template for a list: each item becomes a ViewCell holding a shadowed Frame around
 * a StackLayout around one wrapping, centred Label. Text, font size, padding and corner radius are
 * bound to properties of each item, while colours and style come from dynamic resources, so theme
 * changes reach existing rows.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using System.Net.Http;
using Xamarin.Essentials;
using Newtonsoft.Json;
using System.Xml.XPath;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_10 : ContentPage
    {
        private DataTemplate CreateItemTemplate()
        {
            // The factory runs once per created cell, so every row gets its own label, stack and
            // frame.
            return new DataTemplate(() =>
            {
                var label = new Label
                {
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                // Binding paths resolve against each row's item, not the page.
                label.SetBinding(Label.TextProperty, "STRX_A");
                label.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXbClr");
                label.SetDynamicResource(Label.TextColorProperty, "DrkFnt2ndClr");
                // Values set directly or bound here override matching setters from this style.
                label.SetDynamicResource(VisualElement.StyleProperty, "ListItemDetailTextStyle");
                label.SetBinding(Label.FontSizeProperty, "FontOpcSmall");

                var stack = new StackLayout
                {
                    Spacing = 0
                };
                stack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
                stack.Children.Add(label);

                var frame = new Frame
                {
                    HasShadow = true,
                    Margin = new Thickness(5, 0, 5, 0),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = stack
                };
                frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXbClr");
                frame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX10X");
                // The same padding value is applied to both the frame and the inner stack.
                frame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX5X");
                frame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

                return new ViewCell
                {
                    View = frame
                };
            });
        }
    }
}
