/*
 * Builds the row template for a list on this page: each item becomes a shadowed frame holding a
 * centred label that shows the item's Key, with sizes bound to the item and colours taken from
 * resources.
 */
namespace QuraanWordsAna.Views {
    using Xamarin.Forms;

    public partial class Op_page_5_show : ContentPage {

        private DataTemplate CreateResultTemplate() {
            // Passing the factory method means a fresh set of controls is built for every cell the
            // list creates.
            return new DataTemplate(CreateResultCell);
        }

        private ViewCell CreateResultCell() {
            var label = new Label {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // Binding paths resolve against each row's item, so items need Key and FontOpcSmall
            // properties.
            label.SetBinding(Label.TextProperty, "Key");
            label.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            // A dynamic resource follows later changes to that resource key, so colours update
            // without rebuilding cells.
            label.SetDynamicResource(Label.TextColorProperty, "cpXtClr");

            var stack = new StackLayout {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent
            };
            stack.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            // The same FontOpcX2X value sets both inner padding and outer margin.
            stack.SetBinding(View.MarginProperty, "FontOpcX2X");
            stack.Children.Add(label);

            var frame = new Frame {
                HasShadow = true,
                Margin = new Thickness(10, 0, 10, 5),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXbClr");
            frame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
            frame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX5X");
            frame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            frame.Content = stack;

            return new ViewCell { View = frame };
        }
    }
}
