/*
 * Builds the row template for a list: every cell is a shadowed frame holding one horizontal row of
 * five cells, with a shaded, centred title and value pair in the middle. Texts, widths, font
 * sizes, spacings, paddings and the corner radius are bound to property paths on the cell's
 * binding context, so each item carries its own sizing. All colours come from dynamic resource
 * keys, so they follow the resource dictionaries and update when an entry is replaced. The two
 * helpers at the end build every label, and CreateCellLabel adds width and background on top of
 * CreateTextLabel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_1 : ContentPage
    {
        private static DataTemplate CreateWordRowTemplate()
        {
            // The factory lambda runs each time the template creates a cell, so every view must be
            // made inside it; an element has only one parent, so a view built once outside could
            // not sit in several cells.
            return new DataTemplate(() =>
            {
                // The two outer cells on each side take their width from the bound FontOpcX50X or
                // FontOpcX30X paths rather than from fixed sizes.
                var valueLabel = CreateCellLabel("INTX_C", "FontOpcX50X", "DrkFnt2ndClr");
                var captionLabel = CreateCellLabel("INTX_B", "FontOpcX30X", "DrkFntMinClr");

                // These middle labels use the FontOpcSmall path for font size, while the side
                // cells use FontOpcMedium through CreateCellLabel.
                var middleTitle = CreateTextLabel("STRX_B", "DrkFntMinClr", "FontOpcSmall");
                var middleValue = CreateTextLabel("INTX_A", "DrkFnt2ndClr", "FontOpcSmall");

                var middleInner = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // Spacing is bound like every other gap in the tree, so one FontOpcX2X value on
                // the item sets the gaps of the inner pair, the row and the frame content
                // together.
                middleInner.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                middleInner.Children.Add(middleTitle);
                middleInner.Children.Add(middleValue);

                // Unlike the side cells, this block asks for a fixed width of 93 while also
                // filling and expanding, and it carries the shaded Drk8thClr background behind the
                // centred pair.
                var middle = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    Padding = new Thickness(0),
                    WidthRequest = 93,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                middle.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
                middle.Children.Add(middleInner);

                var secondValueLabel = CreateCellLabel("INTX_F", "FontOpcX50X", "DrkFntMinClr");
                var secondCaptionLabel = CreateCellLabel("STRX_D", "FontOpcX30X", "DrkFnt5thClr");

                var row = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                row.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk18thClr");
                row.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                // Children are added in display order, so a left-to-right layout shows: value,
                // caption, middle block, second value, second caption.
                row.Children.Add(valueLabel);
                row.Children.Add(captionLabel);
                row.Children.Add(middle);
                row.Children.Add(secondValueLabel);
                row.Children.Add(secondCaptionLabel);

                var frameContent = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                frameContent.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
                frameContent.Children.Add(row);

                // The frame's corner radius and padding are bound to item paths, and its
                // background uses the same Drk18thClr key as the row, so the row blends into the
                // frame.
                var frame = new Frame
                {
                    HasShadow = true,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = frameContent
                };
                frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk18thClr");
                frame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX3X");
                frame.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                frame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

                // The grid has a single child, the frame, which it lets fill the grid's space.
                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                grid.Children.Add(frame);

                var inner = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                inner.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                inner.Children.Add(grid);

                // Padding around the whole cell and the spacing of both outer stacks come from the
                // item, using FontOpcX2X and FontOpcX5X.
                var outer = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                outer.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
                outer.SetBinding(StackLayout.SpacingProperty, "FontOpcX5X");
                outer.Children.Add(inner);

                return new ViewCell { View = outer };
            });
        }

        /// <summary>
        /// Shared style for the four outer cells: a medium font via CreateTextLabel, plus a bound
        /// width and the shaded background.
        /// </summary>
        private static Label CreateCellLabel(string textPath, string widthPath, string textColorKey)
        {
            var label = CreateTextLabel(textPath, textColorKey, "FontOpcMedium");
            label.SetBinding(VisualElement.WidthRequestProperty, widthPath);
            label.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk8thClr");
            return label;
        }

        /// <summary>
        /// Text and font size are bindings resolved on the cell's item, while the text colour is a
        /// resource key; swapping the two arguments would bind to a wrong path.
        /// </summary>
        private static Label CreateTextLabel(string textPath, string textColorKey, string fontSizePath)
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            label.SetBinding(Label.TextProperty, textPath);
            label.SetDynamicResource(Label.TextColorProperty, textColorKey);
            label.SetBinding(Label.FontSizeProperty, fontSizePath);
            return label;
        }
    }
}
