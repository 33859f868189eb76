/*
 * Builds the visual tree for one list row: a framed, word-wrapped text label beside a narrow
 * number label, wrapped in an outer frame, a grid and two vertical stacks. Text, widths, padding,
 * spacing, corner radii and font sizes are bindings resolved against the cell's BindingContext, so
 * every row takes its sizes from the item it shows. Colors come from dynamic resources, so
 * replacing one of those resources recolors rows that are already shown.
 */
using QuraanWordsAna.Resources;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Op_page_4 : ContentPage
    {
        /// <summary>
        /// Each call creates a new tree, so cells never share view instances. A binding path the
        /// item lacks leaves that property at its default value.
        /// </summary>
        private static ViewCell LoadEntryTemplate()
        {
            var textLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            // The width comes from the item's FontOpcX100X rather than from the list, and word
            // wrap lets long text grow the row's height instead of being clipped.
            textLabel.SetBinding(Label.TextProperty, "STRX_A");
            textLabel.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX100X");
            // A dynamic resource is looked up by key through the resource dictionaries above the
            // element and follows later replacements, unlike the one-time colors set in
            // initializers.
            textLabel.SetDynamicResource(Label.TextColorProperty, "cpXbClr");
            textLabel.SetBinding(Label.FontSizeProperty, "FontOpcMedium");

            var textStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            textStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
            textStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
            textStack.Children.Add(textLabel);

            var textFrame = new Frame
            {
                HasShadow = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = textStack
            };
            textFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
            // FontOpcX3X sets both this corner radius and the stack spacings, so one item value
            // scales the rounding and the gaps together.
            textFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            textFrame.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
            textFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

            var numberLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // The fixed width from FontOpcX50X together with End alignment keeps numbers in one
            // column across rows, whatever their digit count.
            numberLabel.SetBinding(Label.TextProperty, "INTX_B");
            numberLabel.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX50X");
            // Its text color is the frames' background color, which stays readable because it sits
            // on rowStack's cpXfClr background rather than inside a frame.
            numberLabel.SetDynamicResource(Label.TextColorProperty, "cpXtClr");
            numberLabel.SetBinding(Label.FontSizeProperty, "FontOpcSmall");

            var rowStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // This cpXfClr background differs from the cpXtClr of the frame it contains, so the
            // text frame stands out as a card inside the row.
            rowStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXfClr");
            rowStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
            rowStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX3X");
            rowStack.Children.Add(textFrame);
            rowStack.Children.Add(numberLabel);

            var rowFrame = new Frame
            {
                HasShadow = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = rowStack
            };
            rowFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
            rowFrame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
            rowFrame.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
            rowFrame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

            var rowGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            rowGrid.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
            rowGrid.Children.Add(rowFrame);

            var innerStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // FontOpcX5X spaces the children of both vertical stacks, though innerStack and
            // outerStack each hold only one child here.
            innerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
            innerStack.SetDynamicResource(VisualElement.BackgroundColorProperty, "cpXtClr");
            innerStack.Children.Add(rowGrid);

            var outerStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            outerStack.SetBinding(Layout.PaddingProperty, "FontOpcX2X");
            outerStack.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
            outerStack.Children.Add(innerStack);

            // The outer stack becomes the cell's view, and the cell's BindingContext flows down to
            // every binding set above.
            return new ViewCell { View = outerStack };
        }
    }
}
