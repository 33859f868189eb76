/*
 * Builds, for a Xamarin.Forms page, a list-row template in code. Each row wraps a centred,
 * word-wrapping label in a vertical stack, then a shadowed frame, a grid, and two more stacks.
 * Text, font size, spacing, padding and corner radius come from bindings on each row's item.
 * Colours come from resource keys.
 */
using Plugin.Settings;
using QuraanWordsAna.Services;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_4 : ContentPage
    {
        /// <summary>
        /// InitializeComponent loads the page's compiled XAML. The template method is separate and
        /// is not wired up here.
        /// </summary>
        public Op_page_4()
        {
            InitializeComponent();
        }

        private static DataTemplate CreateItemTemplate()
        {
            // The factory lambda runs for every cell the list creates, so each row gets its own
            // fresh view tree instead of sharing controls.
            return new DataTemplate(() =>
            {
                var textLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.WordWrap
                };
                // These bindings resolve against the cell's BindingContext, meaning the row item.
                // That item must expose STRX_A, FontOpcSmall and the FontOpcX values, or the
                // controls keep their default values.
                textLabel.SetBinding(Label.TextProperty, "STRX_A");
                // A dynamic resource is looked up by key at runtime and tracks later replacement,
                // so colour changes reach existing rows.
                textLabel.SetDynamicResource(Label.TextColorProperty, "RecordFnt1Clr");
                textLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");

                var innerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // FontOpcX2X sets padding at three levels and also the outer spacing. Changing it
                // therefore shifts every nested inset at once.
                innerStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                innerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
                innerStack.Children.Add(textLabel);

                var frame = new Frame
                {
                    HasShadow = true,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
                // FontOpcX3X serves as both the frame corner radius and the inner stack spacing.
                frame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
                frame.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                frame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");
                frame.Content = innerStack;

                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                grid.Children.Add(frame);

                var middleStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical
                };
                middleStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                middleStack.Children.Add(grid);

                var outerStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                outerStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
                outerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                outerStack.Children.Add(middleStack);

                // The outer stack becomes the cell's root view.
                return new ViewCell { View = outerStack };
            });
        }
    }
}
