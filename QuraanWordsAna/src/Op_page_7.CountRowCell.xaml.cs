/*
 * Builds in code a cell showing up to five count labels, followed by a title column with a square
 * marker on each side of the title. CreateCountRowCell assembles the nested layout and hands each
 * count label to CreateCountLabel and each marker to CreateMarker. Data and sizes come from
 * binding paths resolved against the cell's binding context. Colors come from dynamic resource
 * keys, so changing a resource value recolors existing cells. The helpers are static and keep no
 * state, and each call builds a new, unshared view tree.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuraanWordsAna.Views
{
    public partial class Op_page_7 : ContentPage
    {
        /// <summary>
        /// From the outside in, the nesting is root, inner, grid, frame, content, band, middle and
        /// counts. Counts holds the five labels and then titleColumn, which wraps markers. Sizes
        /// are bound to FontOpc values on the bound item rather than being fixed numbers.
        /// </summary>
        private static ViewCell CreateCountRowCell()
        {
            // The markers and the title share this row with zero spacing, green marker first and
            // red marker last, so both markers sit directly against the title.
            var markers = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            markers.Children.Add(CreateMarker("INTX_I", Color.Green));

            var title = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            title.SetBinding(Label.TextProperty, "STRX_A");
            // The title and titleColumn both request the FontOpcX50X width, so the column asks for
            // no extra room for the two markers beside the title.
            title.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX50X");
            title.SetDynamicResource(Label.TextColorProperty, "DrkFnt3thClr");
            title.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            markers.Children.Add(title);

            markers.Children.Add(CreateMarker("INTX_H", Color.Red));

            var titleColumn = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            titleColumn.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk2ndClr");
            titleColumn.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX50X");
            titleColumn.Children.Add(markers);

            var counts = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            counts.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk3thClr");
            // Band, middle and counts each take FontOpcX2X as padding. With a value of 4, their
            // DrkMinClr, Drk2ndClr and Drk3thClr backgrounds appear as nested 4-unit rings around
            // the labels, and neighbouring labels sit 4 apart on the Drk3thClr background.
            counts.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            counts.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            // Text paths run from STRX_F down to STRX_B while visibility paths run from INTX_E
            // down to INTX_A, so each label pairs its text with the visibility path one letter
            // earlier. Backgrounds alternate between two resource keys so that adjacent labels
            // stand apart.
            counts.Children.Add(CreateCountLabel("STRX_F", "INTX_E", "Drk11thClr"));
            counts.Children.Add(CreateCountLabel("STRX_E", "INTX_D", "Drk10thClr"));
            counts.Children.Add(CreateCountLabel("STRX_D", "INTX_C", "Drk11thClr"));
            counts.Children.Add(CreateCountLabel("STRX_C", "INTX_B", "Drk10thClr"));
            counts.Children.Add(CreateCountLabel("STRX_B", "INTX_A", "Drk11thClr"));
            // Because it is added last, the title column follows all five count labels in the row.
            counts.Children.Add(titleColumn);

            var middle = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            middle.SetDynamicResource(VisualElement.BackgroundColorProperty, "Drk2ndClr");
            middle.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            middle.SetBinding(StackLayout.SpacingProperty, "FontOpcX2X");
            middle.Children.Add(counts);

            var band = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            band.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            band.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            band.Children.Add(middle);

            var content = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(0),
                Spacing = 0,
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            content.Children.Add(band);

            var frame = new Frame
            {
                HasShadow = true,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = content
            };
            frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "DrkMinClr");
            // The corner radius uses the same FontOpcX5X value as the marker side.
            frame.SetBinding(Frame.CornerRadiusProperty, "FontOpcX5X");
            frame.SetDynamicResource(Frame.BorderColorProperty, "BordClr");

            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            grid.Children.Add(frame);

            var inner = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            inner.Children.Add(grid);

            var root = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Root padding adds one more FontOpcX2X gap outside the frame, for example 4 units, so
            // the frame's border and shadow sit that far in from the cell's edges.
            root.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "FontOpcX2X");
            root.Children.Add(inner);

            // The ViewCell's binding context passes to root and down through every child, and all
            // the path bindings above resolve against it.
            return new ViewCell { View = root };
        }

        /// <summary>
        /// A label whose visibility is false is left out of the horizontal layout. Because each
        /// label fills and expands, the visible ones take up its space.
        /// </summary>
        private static Label CreateCountLabel(string textPath, string visiblePath, string backgroundKey)
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            label.SetBinding(Label.TextProperty, textPath);
            label.SetDynamicResource(VisualElement.BackgroundColorProperty, backgroundKey);
            label.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX20X");
            label.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            label.SetDynamicResource(Label.TextColorProperty, "DrkFntMinClr");
            label.SetBinding(Label.FontSizeProperty, "FontOpcSmall");
            return label;
        }

        /// <summary>
        /// The marker's color is a fixed value from the caller, unlike the resource-driven colors
        /// elsewhere. Both sides are bound to FontOpcX5X, which keeps the box square at any bound
        /// size.
        /// </summary>
        private static BoxView CreateMarker(string visiblePath, Color color)
        {
            var marker = new BoxView
            {
                BackgroundColor = color,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            marker.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            marker.SetBinding(VisualElement.HeightRequestProperty, "FontOpcX5X");
            marker.SetBinding(VisualElement.WidthRequestProperty, "FontOpcX5X");
            return marker;
        }
    }
}
